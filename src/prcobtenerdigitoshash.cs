using System;
using System.Security.Cryptography.Xml;
using System.Xml;
using GeneXus.Application;
using GeneXus.Procedure;
namespace GeneXus.Programs {
	/// <summary>
	/// The DigestValue of the signature's first Reference, the one over the document; "" when
	/// there is none.
	/// </summary>
	public class prcobtenerdigitoshash : GXProcedure {
		public prcobtenerdigitoshash( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_XMLFirmado ,
							 out string aP1_Hash )
		{
			aP1_Hash = "";
			if ( aP0_XMLFirmado.Length > 0 )
			{
				AV8Documento = new XmlDocument();
				AV8Documento.LoadXml(aP0_XMLFirmado);
				AV9Digests = AV8Documento.GetElementsByTagName("DigestValue", SignedXml.XmlDsigNamespaceUrl);
				if ( AV9Digests.Count > 0 )
				{
					aP1_Hash = AV9Digests[0].InnerText;
				}
			}
		}

		private XmlDocument AV8Documento ;
		private XmlNodeList AV9Digests ;
	}

}
