/*
 * Reads the product manifest from the application's shared folder once, when the object is built,
 * and answers later lookups from that in-memory document. Each public lookup first finds the one
 * Suite element whose Name and Version match. It then reads an attribute of that suite or of one
 * of its Product children. A missing suite or product raises an ApplicationException with a
 * formatted message instead of returning null.
 */
using System;
using System.Xml;
using Sage.Configuration;
using Sage.UI.CommonDialogs;

namespace Sage.Services
{
	/// <summary>
	/// Reads the product manifest: suites by name and major.minor version, each with its
	/// description, alpha version and product versions by product id.
	/// </summary>
	public class ProductManifestLite
	{
		private const string MANIFEST_URL = "tsPath://shared/ProductManifest.xml";

		private XmlDocument _manifest = new XmlDocument();

		public ProductManifestLite()
		{
			// XmlDocument.Load throws on a missing or malformed file, so a bad manifest makes the
			// constructor fail, not the later lookups.
			_manifest.Load( Paths.ResolveUrl( MANIFEST_URL ) );
		}

		public string GetSuiteDescription( string suiteName, string majorMinor )
		{
			return Suite( suiteName, majorMinor ).GetAttribute( "Description" );
		}

		public string GetSuiteAlphaVersion( string suiteName, string majorMinor )
		{
			return Suite( suiteName, majorMinor ).GetAttribute( "AlphaVersion" );
		}

		public string GetProductVersion( string suiteName, string majorMinor, string productId )
		{
			// GetElementsByTagName searches all descendants, not just direct children, and the
			// first Product whose Id matches wins.
			foreach ( XmlElement product in Suite( suiteName, majorMinor ).GetElementsByTagName( "Product" ) )
			{
				if ( product.GetAttribute( "Id" ) == productId )
				{
					return product.GetAttribute( "Version" );
				}
			}
			throw new ApplicationException( string.Format( Strings.ProductDoesNotAppearInManifestFormat, productId, suiteName, majorMinor ) );
		}

		private XmlElement Suite( string suiteName, string majorMinor )
		{
			foreach ( XmlElement suite in _manifest.DocumentElement.GetElementsByTagName( "Suite" ) )
			{
				// Both values are compared exactly and case-sensitively, so a majorMinor of "9.8"
				// does not match a Version of "9.8.1".
				if ( suite.GetAttribute( "Name" ) == suiteName && suite.GetAttribute( "Version" ) == majorMinor )
				{
					return suite;
				}
			}
			throw new ApplicationException( string.Format( Strings.SuiteDoesNotAppearInManifestFormat, majorMinor, suiteName ) );
		}
	}
}
