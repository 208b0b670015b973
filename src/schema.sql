-- The tables of the Default data store.
CREATE TABLE IF NOT EXISTS FEFactura (
	EmpresaId bigint NOT NULL,
	FEFechaAlta date NOT NULL,
	FECabId bigint NOT NULL,
	FEIDDocTipoCFE smallint,
	FEIDDocSerie varchar(2),
	FEIDDocNro integer,
	FECabTmstFirma timestamp,
	FECAENA bigint,
	FECAEDnro integer,
	FECAEHnro integer,
	FECAEFVD date,
	FECAEEspecial smallint,
	FECAECausalCAEEsp smallint,
	FEHash varchar(40),
	FEXMLFirmadoSinSobre text,
	PRIMARY KEY (EmpresaId, FEFechaAlta, FECabId)
);
CREATE TABLE IF NOT EXISTS Parametros (
	ParametroNombre varchar(40) PRIMARY KEY,
	ParametroValor varchar(256) NOT NULL
);
-- EmpresaCertificado is the path of a PKCS#12 file, EmpresaCertificadoClave its password.
CREATE TABLE IF NOT EXISTS Empresa (
	EmpresaId bigint PRIMARY KEY,
	EmpresaCertificado varchar(256) NOT NULL,
	EmpresaCertificadoClave varchar(256) NOT NULL
);
-- Where the signed content goes when FIRMARDOCUMENTOSENTABLAEXTERNA is "S".
CREATE TABLE IF NOT EXISTS XMLFirmadoSinSobre (
	EmpresaId bigint NOT NULL,
	FEFechaAlta date NOT NULL,
	FECabId bigint NOT NULL,
	FEXMLFirmadoSinSobre text,
	PRIMARY KEY (EmpresaId, FEFechaAlta, FECabId)
);
