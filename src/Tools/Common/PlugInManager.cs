using System;
using System.Collections;
using System.Reflection;

namespace TOOLS.Tools.Common
{
	/// <summary>
	/// Summary description for PlugInManager.
	/// </summary>
	public class PlugInManager
	{
		/// <summary>
		/// Constructor made internal
		/// </summary>
		internal PlugInManager(){}

		/// <summary>
		/// Finds classes implementing the given interfaceType and
		/// returns their Type.
		/// </summary>
		/// <param name="interfaceType">
		/// Type to search for.
		/// </param>
		/// <param name="ExecutablePath">
		/// Path in which to look for compiled 
		/// implementations.
		/// </param>
		/// <returns>
		/// Array of Types that are implementers of 
		/// the given interface.
		/// </returns>
		public static Type[] FindImplementers(
			Type interfaceType,
			string ExecutablePath)
		{
			// Call the internal version of the function
			// after resolving the Type into a fully 
			// qualified name string, which we'll use
			// to reflect into the assemblies: 
			return FindImplementers(interfaceType.FullName,ExecutablePath);
		}

		/// <summary>
		/// Scan the given directory for implementers of the given
		/// interface name, and return their Types.
		/// </summary>
		/// <param name="SearchInterfaceName">
		/// Interface to scan for.
		/// </param>
		/// <param name="ExecutablePath">
		/// Directory in which to scan, looks for both .EXE
		/// and .DLL modules.
		/// </param>
		/// <returns>
		/// Array of Types implementing the given interface.
		/// </returns>
		public static Type[] FindImplementers(
			string SearchInterfaceName,
			string ExecutablePath)
		{
			// create an array list to hold our types of interest:
			ArrayList HoldTypes = new ArrayList();

			// construct an array of file names to use to 
			// try loading a type from:
			string[] EXEfiles, DLLfiles, FilesToCheck;

			// Any directory failure is rethrown as "Search directory not found", whatever the
			// cause, with the original as the inner exception.
			try
			{
				EXEfiles = System.IO.Directory.GetFiles(
					ExecutablePath,
					"*.exe" );

				DLLfiles = System.IO.Directory.GetFiles(
					ExecutablePath,
					"*.dll" );

				// Combine the arrays:
				FilesToCheck = new string [EXEfiles.Length + DLLfiles.Length];

				// Executables come before libraries, so results follow that order. Files that fail
				// to load or list their types are skipped silently.
				EXEfiles.CopyTo( FilesToCheck, 0);

				DLLfiles.CopyTo( FilesToCheck, EXEfiles.Length );
			}
			catch(Exception E)
			{
				throw new Exception("Search directory not found",E);
			}

			// check each one for our interface:
			foreach( string File in FilesToCheck )
			{
				// load the next assembly:
				try
				{
					// get the next file,
					Assembly A = Assembly.LoadFrom(File);

					// get all the public types defined in the file,
					Type[] types = A.GetExportedTypes();

					// check each type for the implementation we want:
					foreach( Type T in types )
					{
						// check the next type for our interface:
						if( T.GetInterface(SearchInterfaceName) != null )
						{
							// don't want abstract classes implementing 
							// the type, for example:
							if( !T.IsAbstract )
							{
								// add to our list:
								HoldTypes.Add(T);

							} // if not abstract...

						} // if we found the interface...

					} // for each type...

				} // try to get types from module
				catch
				{
					// Nothing to do really, might log
					// but otherwise, move onto the
					// next one: 
				}
			} // for each file...

			// at this point, all the public types that 
			// implement the given interface should be in the 
			// array, so construct an array to return:
			Type[] rVal = new Type[HoldTypes.Count];

			int K;

			// quick loop to copy into the array:
			for( K=0; K<HoldTypes.Count; K++)
				rVal[K] = (Type)HoldTypes[K];

			// Only non-abstract exported types are returned. Matching uses the interface's full
			// name through GetInterface, not Type identity.
			return rVal;
		}

		/// <summary>
		/// Creates an instance of the given type, assuming it
		/// has a public, default constructor.
		/// </summary>
		/// <param name="CreateMe">
		/// Type of object to create.
		/// </param>
		/// <returns>
		/// New object of the given type, or null if couldn't
		/// find the default constructor... 
		/// </returns>
		public static object CreateInstanceOfType(Type CreateMe)
		{
			// get the assembly:
			Assembly A = Assembly.LoadFrom(CreateMe.Assembly.Location);

			// get all the public types defined in the file,
			Type[] types = A.GetExportedTypes();

			// check each type for the one we want:
			foreach( Type T in types )
			{
				// check whether this is the requested type:
				if( T == CreateMe )
				{
					// create an instance::
					ConstructorInfo CI = T.GetConstructor(Type.EmptyTypes);

					// A type with no public parameterless constructor gives null rather than an
					// exception.
					if( CI == null )
						return null;

					// An exception thrown by the constructor propagates, wrapped in a
					// TargetInvocationException.
					object made = CI.Invoke( new object[]{} );

					if( made != null )
						return made;

				} // if we found the type...
			
			} // for each type...

			// Also null when the type is not among the assembly's exported types, for example a
			// non-public type.
			return null;
		}
	}
}
