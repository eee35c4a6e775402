using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace LIFE
{
	/// <summary>
	/// A set of string properties stored in a file.
	/// </summary>
	public class PropertyCollection : IEnumerable
	{
		// properties object . . 
		private string mFilename;
		private Hashtable mList = new Hashtable();



/// <summary>
/// True only after the file was read successfully; a newly created file leaves it false.
/// </summary>
public bool IsFromStorage = false;

		// set when the file could not be read, so that Close keeps it as it is
		private bool mUnreadable = false;

		/// <summary>
		/// A missing file is written at once as an empty table, so the file exists after
		/// construction.
		/// </summary>
		public PropertyCollection(string filename)
		{
			mFilename = filename;
			if(File.Exists(mFilename))
				Deserialize();
			else
				Serialize();
		}

		private void Deserialize()
		{
	
			// Open the file containing the data that we want to deserialize.
			FileStream fs = new FileStream(mFilename,FileMode.Open);
			try
			{
				BinaryFormatter formatter = new BinaryFormatter();
				// The binder limits what the file may contain to a Hashtable of strings.
				formatter.Binder = new PropertyTypeBinder();

				// Deserialize the hashtable from the file and 
				// assign the reference to our local variable.
				mList = (Hashtable) formatter.Deserialize(fs);
				IsFromStorage = true;
			}
			catch (SerializationException e)
			{
				Console.WriteLine("Failed to deserialize. Reason: " + e.Message);
				// Marked so Close will not overwrite a file that failed to load.
				mUnreadable = true;
			}
			finally
			{
				fs.Close();
			}
		}

		public void Close()
		{
			if (!mUnreadable)
				Serialize();
		}
		/// <summary>
		/// FileMode.Create truncates or creates, so every save rewrites the whole table.
		/// </summary>
		private void Serialize()
		{
			// To serialize the hashtable and its key/value pairs, 
			// you must first open a stream for writing. 
			// In this case, use a file stream.
			FileStream fs = new FileStream(mFilename, FileMode.Create);
 
			// Construct a BinaryFormatter and use it to serialize the data to the stream.
			try
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(fs, mList);
			}
			catch (SerializationException e)
			{
				Console.WriteLine("Failed to serialize. Reason: " + e.Message);
			}
			finally
			{
				fs.Close();
			}
		}

		public string this [string index]
		{
			get
			{
				string o=null;

				try
				{
					// Hashtable returns null for a missing key; a non-string value fails the cast
					// and also gives null.
					o = (string)mList[index];
				}
				catch
				{

					return null;
				}

				return o;
			}
			set
			{
				mList[index]=value;
			}

		}

		public IEnumerator GetEnumerator()
		{
			return mList.GetEnumerator();
		}

		public void Add(string name, string value)
		{
			try
			{
			// Hashtable.Add throws on a duplicate key, so the catch turns Add into an overwrite.
			mList.Add(name, value);
			}
			catch
			{
				mList[name] = value;
			}
		}

		// only lets the stored hashtable of strings be read back
		private sealed class PropertyTypeBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(Hashtable).FullName ||
					typeName == typeof(string).FullName ||
					typeName == typeof(object[]).FullName)
					return Type.GetType(typeName);

				// Any other type name aborts loading; Deserialize catches this and marks the file
				// unreadable.
				throw new SerializationException("Unexpected type in property file: " + typeName);
			}
		}
	}

	/// <summary>
	/// This class is like property collection except that it is enumerable
	/// and intended for usage as a user profile.  It adds verify to better 
	/// authenticate a pswd
	/// </summary>
	public class Profile :  PropertyCollection
	{
		// reserved keys for profile system
		public const string PROFILE_NAME="Name";
		public const string PROFILE_PASSWORD="Password";
		public const string PROFILE_LIFE="Points";
		public const string PROFILE_SCORE="Score";
		public const string PROFILE_DESCRIPTION="Description";


		public Profile(string filename):base(filename)
		{
		}
	}
}
