using System;

namespace LIFE
{
	/// <summary>
	/// Summary description for Kerberos.
	/// </summary>
	public class Kerberos
	{

		/// <summary>
		/// Authenticate a user with a profile
		/// </summary>
		/// <param name="name"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public static Profile Authenticate(string name, string password)
		{
			// create profile
			string tempName = Kerberos.StripName(name);

			// username too short
			if(tempName.Length < 2)
				return null;

			// StripName leaves only a-z and 0-9, so a name like ' Bob_99! ' maps to the file
			// 'bob99'.
			Profile test = new Profile("Profiles\\"+tempName);
			if (!test.IsFromStorage)
				return null;
			// The raw name, not the stripped one, must equal the stored Name exactly, case
			// included.
			if (name == test[Profile.PROFILE_NAME] &&
				password == test[Profile.PROFILE_PASSWORD])

				return test;

			return null;
		}


		public static string StripName(string name)
		{
			name = name.ToLower();
			name = name.Trim();
			string retVal="";
			for(int i=0;i < name.Length;i++)
				if (name[i] >='a' && name[i] <= 'z' || name[i] >= '0' && name[i] <= '9')
					retVal+= name[i];

			return  retVal;
		}


	}
}
