/*
 * Holds license configuration settings and a product catalogue that round-trip through XML: ToXml
 * serializes the whole object and Deserialize rebuilds one from a string. MergeProducLists folds
 * another configuration's products into this one by name. GetLatestVersion reads the final entry
 * of a product's version list, so list order decides what counts as latest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace LicenseManager
{
	[ XmlRoot("ConfigurationInfo") ]
	public class ConfigurationInfo
	{
		/// <summary>
		/// Defaults to true, so XML that omits the NeedCustomerInfo attribute still asks for
		/// customer information.
		/// </summary>
		private bool m_needCustomerInformation = true;
		[XmlAttribute("NeedCustomerInfo")]
		public bool NeedCustomerInformation
		{
			get { return m_needCustomerInformation; }
			set { m_needCustomerInformation = value; }
		}

		private String m_emailAddress = String.Empty;
		[XmlAttribute("Email")]
		public String EmailAddress
		{
			get { return m_emailAddress; }
			set { m_emailAddress = value; }
		}

		private String m_defaultProduct = String.Empty;
		[XmlAttribute("DefaultProduct")]
		public String DefaultProduct
		{
			get { return m_defaultProduct; }
			set { m_defaultProduct = value; }
		}

		private String m_defaultVersion = String.Empty;
		[XmlAttribute("DefaultVersion")]
		public String DefaultVersion
		{
			get { return m_defaultVersion; }
			set { m_defaultVersion = value; }
		}

		/// <summary>
		/// Public field so XmlSerializer fills it directly; it is written as a ProductList element
		/// with one Product child per entry.
		/// </summary>
		[XmlArray("ProductList")]
		[XmlArrayItem("Product", typeof(Product))]
		public List<Product> ProductList = new List<Product>();

		/// <summary>
		/// Matches products by exact, case-sensitive name. Unmatched products are added by
		/// reference; for matched ones, only versions not already present are appended, keeping
		/// their order. For example, existing [1.0, 2.0] merged with [2.0, 3.0] gives [1.0, 2.0,
		/// 3.0].
		/// </summary>
		public void MergeProducLists(ConfigurationInfo config)
		{
			foreach (Product product in config.ProductList)
			{
				Product existingProduct = ProductList.Where(p => p.ProductName.Equals(product.ProductName)).FirstOrDefault();

				if (existingProduct == null)
                {
					ProductList.Add(product);
					continue;
				}

				// copy product version lists
				var newVersions = product.ProductVersionList
					.Where(v1 => ! existingProduct.ProductVersionList.Any(v2 => v2.Equals(v1))).ToList();

				existingProduct.ProductVersionList.AddRange(newVersions);
            }
		}

		/// <summary>
		/// Unlike the merge, this lookup ignores case. It logs and returns null when no product
		/// matches; Last() throws if the matched product has no versions.
		/// </summary>
		public string GetLatestVersion(string productName)
		{
			var product = ProductList.Where(p => p.ProductName.Equals(productName, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();

			if ( product == null )
			{
				EventLogger.LogMessage($"ERROR: Product name {productName} not found in the product list");
				return null;
			}

			return product.ProductVersionList.Last();
		}

		public string ToXml()
		{
			string Reval = string.Empty;

			XmlSerializer xsSubmit = new XmlSerializer(typeof(ConfigurationInfo));
			using ( System.IO.MemoryStream sww = new System.IO.MemoryStream() )
			{
				xsSubmit.Serialize(sww,this);
				// Rewinds the stream after serializing; otherwise the reader would start at the
				// end and return an empty string.
				sww.Seek(0, SeekOrigin.Begin);
				using (StreamReader sr = new StreamReader(sww))	{
					Reval = sr.ReadToEnd();
				}
			}
			return Reval;
		}

		public static ConfigurationInfo Deserialize(string content)
		{
			object obj = null;

			using ( System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new StringReader(content)))
			{
				// With no resolver set, external resources referenced by the content are not
				// fetched while parsing.
				reader.XmlResolver = null;
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(ConfigurationInfo));
				obj = xmlSerializer.Deserialize(reader);
			}

			// The as cast yields null rather than throwing if the result is not a
			// ConfigurationInfo.
			return obj as ConfigurationInfo;
		}

    }
}
