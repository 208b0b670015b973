/*
 * Describes DGI's CFE document for XmlSerializer: a root with a version attribute and up to seven
 * type elements, each holding the signing time, IdDoc numbering and CAE data. Each type element
 * stays null, and so is left out of the XML, until its gxTpr_ accessor is read, which creates it.
 * Callers therefore choose the document's type by which accessor they touch. Below that element,
 * the nested parts exist from construction, so Encabezado, IdDoc and CAEData are always written
 * once the element exists.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Programs {
	/// <summary>
	/// DGI's CFE document: its version and the element of its type (eTck, eFact, ...). Only an
	/// element that was asked for through its gxTpr_ member is written.
	/// </summary>
	public class Sdtcfe_dgi_gub_uyCFEDefType : GxUserType {
		public Sdtcfe_dgi_gub_uyCFEDefType( )
		{
		}

		/// <summary>
		/// The context is not kept; both constructors leave every member at its default.
		/// </summary>
		public Sdtcfe_dgi_gub_uyCFEDefType( IGxContext context )
		{
		}

		[XmlAttribute("version")] public string gxTpr_Version ;
		[XmlElement("eTck")] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTv_Etck ;
		[XmlElement("eFact")] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTv_Efact ;
		[XmlElement("eFact_Exp")] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTv_Efact_exp ;
		[XmlElement("eRem")] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTv_Erem ;
		[XmlElement("eRem_Exp")] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTv_Erem_exp ;
		[XmlElement("eResg")] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTv_Eresg ;
		[XmlElement("eBoleta")] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTv_Eboleta ;
		/// <summary>
		/// Reading this accessor more than once returns the same element, because ??= creates it
		/// only while the field is null.
		/// </summary>
		[XmlIgnore] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTpr_Etck => gxTv_Etck ??= new Sdtcfe_dgi_gub_uyCFEDefType_CFE();
		[XmlIgnore] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTpr_Efact => gxTv_Efact ??= new Sdtcfe_dgi_gub_uyCFEDefType_CFE();
		[XmlIgnore] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTpr_Efact_exp => gxTv_Efact_exp ??= new Sdtcfe_dgi_gub_uyCFEDefType_CFE();
		[XmlIgnore] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTpr_Erem => gxTv_Erem ??= new Sdtcfe_dgi_gub_uyCFEDefType_CFE();
		[XmlIgnore] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTpr_Erem_exp => gxTv_Erem_exp ??= new Sdtcfe_dgi_gub_uyCFEDefType_CFE();
		[XmlIgnore] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTpr_Eresg => gxTv_Eresg ??= new Sdtcfe_dgi_gub_uyCFEDefType_CFE();
		[XmlIgnore] public Sdtcfe_dgi_gub_uyCFEDefType_CFE gxTpr_Eboleta => gxTv_Eboleta ??= new Sdtcfe_dgi_gub_uyCFEDefType_CFE();
	}

	/// <summary>The members that the seven document types share, in DGI's order.</summary>
	public class Sdtcfe_dgi_gub_uyCFEDefType_CFE {
		[XmlElement("TmstFirma")] public string gxTpr_Tmstfirma ;
		[XmlElement("Encabezado")] public Sdtcfe_dgi_gub_uyCFEDefType_Encabezado gxTpr_Encabezado = new Sdtcfe_dgi_gub_uyCFEDefType_Encabezado();
		[XmlElement("CAEData")] public Sdtcfe_dgi_gub_uyCFEDefType_CAEData gxTpr_Caedata = new Sdtcfe_dgi_gub_uyCFEDefType_CAEData();
	}

	public class Sdtcfe_dgi_gub_uyCFEDefType_Encabezado {
		[XmlElement("IdDoc")] public Sdtcfe_dgi_gub_uyCFEDefType_IdDoc gxTpr_Iddoc = new Sdtcfe_dgi_gub_uyCFEDefType_IdDoc();
	}

	public class Sdtcfe_dgi_gub_uyCFEDefType_IdDoc {
		/// <summary>
		/// Value types are always written, 0 included, unlike the two CAEData members that carry a
		/// DefaultValue.
		/// </summary>
		[XmlElement("TipoCFE")] public short gxTpr_Tipocfe ;
		[XmlElement("Serie")] public string gxTpr_Serie ;
		[XmlElement("Nro")] public int gxTpr_Nro ;
	}

	/// <summary>CAEEspecial and CausalCAEEsp are optional in DGI's schema: written only when not 0.</summary>
	public class Sdtcfe_dgi_gub_uyCFEDefType_CAEData {
		[XmlElement("CAE_ID")] public long gxTpr_Cae_id ;
		[XmlElement("DNro")] public int gxTpr_Dnro ;
		[XmlElement("HNro")] public int gxTpr_Hnro ;
		[XmlElement("FecVenc")] public string gxTpr_Fecvenc ;
		/// <summary>
		/// XmlSerializer skips a member whose value equals its DefaultValue, so 0 here writes
		/// nothing while 2 writes &lt;CAEEspecial&gt;2&lt;/CAEEspecial&gt;.
		/// </summary>
		[XmlElement("CAEEspecial"), DefaultValue((short)0)] public short gxTpr_Caeespecial ;
		[XmlElement("CausalCAEEsp"), DefaultValue((short)0)] public short gxTpr_Causalcaeesp ;
	}

}
