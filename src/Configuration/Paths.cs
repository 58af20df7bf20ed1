using System;
using System.IO;

namespace Sage.Configuration
{
	/// <summary>
	/// Resolves the product's own URLs to file paths.
	/// </summary>
	public class Paths
	{
		private const string TSPATH_SCHEME = "tsPath://";

		/// <summary>
		/// "tsPath://folder/file" names a file under the application's base folder. Any other
		/// string comes back unchanged.
		/// </summary>
		public static string ResolveUrl( string url )
		{
			if ( !url.StartsWith( TSPATH_SCHEME, StringComparison.OrdinalIgnoreCase ) )
			{
				return url;
			}

			string relativePath = url.Substring( TSPATH_SCHEME.Length )
				.Replace( '/', Path.DirectorySeparatorChar ).Replace( '\\', Path.DirectorySeparatorChar );
			return Path.Combine( AppDomain.CurrentDomain.BaseDirectory, relativePath );
		}
	}
}
