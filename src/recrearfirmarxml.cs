/*
 * Re-signs an XML document with the certificate stored for a company. It reads the certificate
 * path and password from Empresa and loads the PKCS#12 file. It then builds an XML-DSig signature
 * with two references: one over the whole document and one over a signed object that carries the
 * signing time. The signature is appended inside the first element with the given tag. The outputs
 * start as an error and switch to success only at the end, so each early return reports an error
 * with its message.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
namespace GeneXus.Programs {
	/// <summary>
	/// Signs a document again with the company's certificate: an enveloped XML-DSig signature, added
	/// as the last child of the tag element, whose signed SignatureProperties carry the signing time.
	/// With no certificate, or one that cannot be loaded, error is true and the content is "".
	/// </summary>
	public class recrearfirmarxml : GXProcedure {
		public recrearfirmarxml( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( long aP0_empresaId ,
							 string aP1_Xml ,
							 string aP2_Tag ,
							 bool aP3_IncluirCertificado ,
							 DateTime aP4_TmstFirma ,
							 out string aP5_XMLFirmado ,
							 out string aP6_CertificadoThumbPrint ,
							 out string aP7_FEError ,
							 out bool aP8_error )
		{
			aP5_XMLFirmado = "";
			aP6_CertificadoThumbPrint = "";
			aP7_FEError = "";
			aP8_error = true;
			P00E2_A21EmpresaCertificado = new string[] {""} ;
			P00E2_A22EmpresaCertificadoClave = new string[] {""} ;
			pr_default = new DataStoreProvider(context, new recrearfirmarxml__default(),
				new Object[][] {
					new Object[] {
					P00E2_A21EmpresaCertificado, P00E2_A22EmpresaCertificadoClave
					}
				}
			);
			pr_default.execute(0, new Object[] {aP0_empresaId});
			// Read before close, which resets the status to 101.
			AV10Encontrado = (pr_default.getStatus(0) != 101);
			pr_default.close(0);
			if ( ! AV10Encontrado )
			{
				aP7_FEError = "La empresa " + aP0_empresaId + " no tiene certificado";
				return;
			}
			try
			{
				AV11Certificado = X509CertificateLoader.LoadPkcs12FromFile(P00E2_A21EmpresaCertificado[0], P00E2_A22EmpresaCertificadoClave[0]);
			}
			catch ( Exception e )
			{
				aP7_FEError = "No se pudo cargar el certificado " + P00E2_A21EmpresaCertificado[0] + ": " + e.Message;
				return;
			}
			// Whitespace is kept so the document is digested and returned with its text nodes
			// exactly as received.
			AV12Documento = new XmlDocument { PreserveWhitespace = true };
			AV12Documento.LoadXml(aP1_Xml);
			AV13SignedXml = new SignedXml(AV12Documento) { SigningKey = AV11Certificado.GetRSAPrivateKey() };
			// This Id is what the SignatureProperty's Target #Signature points at.
			AV13SignedXml.Signature.Id = "Signature";
			// The empty URI covers the whole document. The enveloped transform removes the
			// Signature element before digesting, so appending the signature afterwards leaves the
			// digest valid. Because this reference is added first, its DigestValue is the first
			// one in the signature.
			AV14Reference = new Reference("");
			AV14Reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
			AV13SignedXml.AddReference(AV14Reference);
			if ( aP3_IncluirCertificado )
			{
				AV13SignedXml.KeyInfo = new KeyInfo();
				AV13SignedXml.KeyInfo.AddClause(new KeyInfoX509Data(AV11Certificado));
			}
			new prcfechahoraastring_old(context ).execute( aP4_TmstFirma, out  GXt_char1) ;
			AV15Propiedades = new XmlDocument();
			AV15Propiedades.LoadXml("<SignatureProperties xmlns=\"" + SignedXml.XmlDsigNamespaceUrl + "\"><SignatureProperty Target=\"#Signature\"><signingTime>" + GXt_char1 + "</signingTime></SignatureProperty></SignatureProperties>");
			AV13SignedXml.AddObject(new DataObject { Id = "SignatureProperties", Data = AV15Propiedades.ChildNodes });
			// Referencing the object's Id puts the signing time under the signature. Both
			// references must be added before ComputeSignature.
			AV13SignedXml.AddReference(new Reference("#SignatureProperties"));
			AV13SignedXml.ComputeSignature();
			// Only the first element with that qualified name receives the signature.
			AV12Documento.GetElementsByTagName(aP2_Tag)[0].AppendChild(AV12Documento.ImportNode(AV13SignedXml.GetXml(), true));
			aP5_XMLFirmado = AV12Documento.OuterXml;
			aP6_CertificadoThumbPrint = AV11Certificado.Thumbprint;
			aP8_error = false;
		}

		private bool AV10Encontrado ;
		private string GXt_char1 ;
		private IDataStoreProvider pr_default ;
		private string[] P00E2_A21EmpresaCertificado ;
		private string[] P00E2_A22EmpresaCertificadoClave ;
		private X509Certificate2 AV11Certificado ;
		private XmlDocument AV12Documento ;
		private SignedXml AV13SignedXml ;
		private Reference AV14Reference ;
		private XmlDocument AV15Propiedades ;
	}

	public class recrearfirmarxml__default : DataStoreHelperBase
	{
		public override string[] getCursors( )
		{
			return new string[] {
				"SELECT EmpresaCertificado, EmpresaCertificadoClave FROM Empresa WHERE EmpresaId = $1"
			};
		}
	}

}
