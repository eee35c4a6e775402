using System.Collections.Specialized;

namespace Dordeno
{
	/// <summary>
	/// Holds the internal string resources of the assembly.
	/// </summary>
	internal class ResourceMan
	{
		private static HybridDictionary internalResources;

		/// <summary>
		/// The static constructor fills the table once, before the first GetString.
		/// </summary>
		static ResourceMan()
		{
			internalResources = new HybridDictionary();
			internalResources.Add("1", "1");
		}

		/// <summary>
		/// Looks up a string resource by its name.
		/// </summary>
		/// <param name="stringName">The resource name</param>
		/// <returns>The resource string, or null if it is unknown</returns>
		public static string GetString(string stringName)
		{
			// HybridDictionary returns null for an unknown name.
			return (string)internalResources[stringName];
		}

		public ResourceMan()
		{
		}
	}
}
