/*
 * Exercises recrearxmlcfecabid against the PostgreSQL database named Default in datastores.cfg.
 * Static setup makes a self-signed certificate, saves it as a PKCS#12 file and registers companies
 * with it, so each test works on the FEFactura rows of its own company number. The tests check the
 * stored signature and hash, commit and connection handling on a caller's context, background
 * execution, the no-row case, the element chosen for each CFE type, the external table option and
 * certificate errors.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Threading;
using System.Xml;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Programs;
using Npgsql;
using Xunit;

// Runs the program against the local database that ../setup.sh prepares. Each test owns the rows
// of its own company.
public class RecrearXmlCfeCabIdTests
{
	static readonly DateTime Alta = new DateTime(2026, 12, 1);
	/// <summary>
	/// Substring(8) skips the "Default=" prefix. This initializer must stay above Certificate:
	/// static initializers run in textual order, and MakeCertificate's queries read
	/// ConnectionString.
	/// </summary>
	static readonly string ConnectionString = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "datastores.cfg")).First(l => l.StartsWith("Default=")).Substring(8);
	/// <summary>
	/// Type initialization runs MakeCertificate before any static field is first read, so the
	/// companies and parameters are in place before a test's first query.
	/// </summary>
	static readonly X509Certificate2 Certificate = MakeCertificate();

	static X509Certificate2 MakeCertificate( )
	{
		using RSA rsa = RSA.Create(2048);
		X509Certificate2 certificate = new CertificateRequest("CN=Empresa", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
		string path = Path.Combine(Path.GetTempPath(), "empresa-test.p12");
		File.WriteAllBytes(path, certificate.Export(X509ContentType.Pfx, "clave"));
		// Companies 900 to 906 get the certificate. Company 906 gets a different password so
		// loading it fails, and 907 gets no row at all; these give the two error cases tested
		// below.
		Sql("DELETE FROM Empresa WHERE EmpresaId BETWEEN 900 AND 999");
		for ( long empresa = 900; empresa < 907; empresa++ ) Sql("INSERT INTO Empresa VALUES ($1, $2, $3)", empresa, path, empresa == 906 ? "wrong" : "clave");
		Parm("CFEVer", "1.0");
		// N keeps the signed content in FEFactura; the external-table test sets S only for its own
		// run.
		Parm("FIRMARDOCUMENTOSENTABLAEXTERNA", "N");
		return certificate;
	}

	static object Sql( string sql, params object[] args )
	{
		using NpgsqlConnection connection = new NpgsqlConnection(ConnectionString);
		connection.Open();
		using NpgsqlCommand command = new NpgsqlCommand(sql, connection);
		foreach ( object arg in args ) command.Parameters.Add(new NpgsqlParameter { Value = arg });
		return command.ExecuteScalar();
	}

	static void Parm( string name, string value )
	{
		Sql("INSERT INTO Parametros VALUES ($1, $2) ON CONFLICT (ParametroNombre) DO UPDATE SET ParametroValor = excluded.ParametroValor", name, value);
	}

	/// <summary>A header of the company with the given type, old hash and content; CAE special data when asked.</summary>
	static void Row( long empresa, long cab, short tipo, short especial = 0 )
	{
		Sql("DELETE FROM FEFactura WHERE EmpresaId = $1 AND FECabId = $2", empresa, cab);
		// The serie is stored with a trailing space, the number is the header id times 10, and the
		// cause is twice the special value. The hash starts as 'old' and the content as '<old/>',
		// so any change is visible.
		Sql("INSERT INTO FEFactura VALUES ($1, $2, $3, $4, 'A ', $5, '2026-12-01 10:30:00', 90110001234, 1, 5000, '2027-12-31', $6, $6 * 2, 'old', '<old/>')", empresa, Alta, cab, tipo, (int)cab * 10, especial);
	}

	static string Column( string column, long empresa, long cab )
	{
		return (string)Sql("SELECT " + column + " FROM FEFactura WHERE EmpresaId = $1 AND FECabId = $2", empresa, cab);
	}

	static XmlDocument Load( string xml )
	{
		XmlDocument document = new XmlDocument { PreserveWhitespace = true };
		document.LoadXml(xml);
		return document;
	}

	static string Digest( XmlDocument document )
	{
		return document.GetElementsByTagName("DigestValue", SignedXml.XmlDsigNamespaceUrl)[0].InnerText;
	}

	[Fact]
	public void StandaloneResignsTheStoredHeader( )
	{
		Row(900, 1, 101);
		new recrearxmlcfecabid().execute(900, Alta, 1);
		XmlDocument document = Load(Column("FEXMLFirmadoSinSobre", 900, 1));
		// The stored hash is the first six characters of the document reference's digest.
		Assert.Equal(Digest(document).Substring(0, 6), Column("FEHash", 900, 1));
		SignedXml signed = new SignedXml(document);
		signed.LoadXml((XmlElement)document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
		Assert.True(signed.CheckSignature(Certificate, true));
		Assert.Equal(document.GetElementsByTagName("TmstFirma")[0].InnerText, document.GetElementsByTagName("signingTime")[0].InnerText);
		Assert.StartsWith("2026-12-01T10:30:00", document.GetElementsByTagName("signingTime")[0].InnerText);
	}

	[Fact]
	public void OnTheCallersContextCommitsAndLeavesTheConnectionOpen( )
	{
		Row(901, 1, 111);
		GxContext context = new GxContext();
		DataStoreUtil.LoadDataStores(context);
		// This is a session setting on the caller's connection: if the program closed or replaced
		// that connection, SHOW would no longer return 'caller'.
		context.GetDataStore("Default").Command("SET application_name = 'caller'").ExecuteNonQuery();
		new recrearxmlcfecabid(context).execute(901, Alta, 1);
		Assert.NotEqual("old", Column("FEHash", 901, 1));
		Assert.Equal("caller", context.GetDataStore("Default").Command("SHOW application_name").ExecuteScalar());
		context.CloseConnections();
	}

	[Fact]
	public void SubmitChangesTheRowShortlyAfter( )
	{
		Row(902, 1, 181);
		new recrearxmlcfecabid().executeSubmit(902, Alta, 1);
		// Polls up to 100 times, every 100 ms (about ten seconds), while the hash is still 'old'.
		for ( int i = 0; i < 100 && Column("FEHash", 902, 1) == "old"; i++ ) Thread.Sleep(100);
		Assert.Equal(Digest(Load(Column("FEXMLFirmadoSinSobre", 902, 1))).Substring(0, 6), Column("FEHash", 902, 1));
	}

	[Fact]
	public void NoMatchingRowLeavesEveryRowAsItWas( )
	{
		Row(903, 1, 101);
		string all = "SELECT string_agg(f::text, '|' ORDER BY EmpresaId, FEFechaAlta, FECabId) FROM FEFactura f";
		string before = (string)Sql(all);
		new recrearxmlcfecabid().execute(903, Alta, 2);
		Assert.Equal(before, Sql(all));
	}

	[Fact]
	public void EachTypeStoresItsOwnElement( )
	{
		foreach ( (short tipo, string element) in new (short, string)[] { (101, "eTck"), (111, "eFact"), (121, "eFact_Exp"), (124, "eRem_Exp"), (131, "eTck"), (141, "eFact"), (151, "eBoleta"), (181, "eRem"), (182, "eResg"), (999, null) } )
		{
			// Type 151 gets special value 2, so its CAEData must carry CAEEspecial 2 and
			// CausalCAEEsp 4. The other types have 0 and write neither element.
			Row(904, tipo, tipo, (short)(tipo == 151 ? 2 : 0));
			new recrearxmlcfecabid().execute(904, Alta, tipo);
			XmlElement cfe = Load(Column("FEXMLFirmadoSinSobre", 904, tipo)).DocumentElement;
			Assert.Equal("1.0", cfe.GetAttribute("version"));
			// Type 999 has no element, so the signature becomes the root's first child.
			Assert.Equal(element ?? "Signature", cfe.FirstChild.LocalName);
			if ( element == null ) continue;
			string especial = tipo == 151 ? "<CAEEspecial>2</CAEEspecial><CausalCAEEsp>4</CausalCAEEsp>" : "";
			Assert.Contains($"<Encabezado><IdDoc><TipoCFE>{tipo}</TipoCFE><Serie>A</Serie><Nro>{tipo * 10}</Nro></IdDoc></Encabezado><CAEData><CAE_ID>90110001234</CAE_ID><DNro>1</DNro><HNro>5000</HNro><FecVenc>2027-12-31</FecVenc>{especial}</CAEData></{element}>", cfe.OuterXml);
		}
	}

	[Fact]
	public void InTheExternalTableTheRowKeepsItsContent( )
	{
		Row(905, 1, 101);
		Parm("FIRMARDOCUMENTOSENTABLAEXTERNA", "S");
		try
		{
			new recrearxmlcfecabid().execute(905, Alta, 1);
		}
		finally
		{
			// Restored in finally so that a failure here cannot leave later tests writing to the
			// external table.
			Parm("FIRMARDOCUMENTOSENTABLAEXTERNA", "N");
		}
		string external = (string)Sql("SELECT FEXMLFirmadoSinSobre FROM XMLFirmadoSinSobre WHERE EmpresaId = 905 AND FEFechaAlta = $1 AND FECabId = 1", Alta);
		Assert.Equal("<old/>", Column("FEXMLFirmadoSinSobre", 905, 1));
		Assert.Equal(Digest(Load(external)).Substring(0, 6), Column("FEHash", 905, 1));
	}

	[Fact]
	public void SigningErrorsAreReportedAndTheStoredContentKept( )
	{
		foreach ( long empresa in new long[] { 906, 907 } )
		{
			Row(empresa, 1, 101);
			recrearxmlcfecabid program = new recrearxmlcfecabid();
			program.execute(empresa, Alta, 1);
			// The first message names the header id padded to 15 characters. The second is the
			// signing error, which mentions the certificate in both cases.
			Assert.Equal("FECABID = " + "1".PadLeft(15), program.GX_msglist[0]);
			Assert.Contains("certificado", program.GX_msglist[1]);
			Assert.Equal("old", Column("FEHash", empresa, 1));
			Assert.Equal("<old/>", Column("FEXMLFirmadoSinSobre", empresa, 1));
		}
	}
}
