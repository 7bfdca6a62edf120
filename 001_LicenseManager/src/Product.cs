/*
 * Names a product and lists its versions in order. It is serialized to XML as a ProductName
 * attribute with ProductVersion children, and ToString returns only the name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LicenseManager
{
	[XmlRoot("Product")]
	public class Product
	{
		private String m_productName = String.Empty;
		[XmlAttribute("ProductName")]
		public String ProductName
		{
			get { return m_productName; }
			set { m_productName = value; }
		}

		[XmlArray("ProductVersionList")]
		[XmlArrayItem("ProductVersion", typeof(string))]
		public List<String> ProductVersionList = new List<String>();

		public override string ToString()
		{
			return m_productName;
		}
	}
}
