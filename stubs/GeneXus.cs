// Stand-in for the GeneXus .NET runtime, which no registry here serves: only the members that this
// program calls, written from those callers. Data stores are PostgreSQL databases reached through
// Npgsql, named in datastores.cfg beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Utils;
using Npgsql;
namespace GeneXus.Application {
	public interface IGxContext {
		IGxDataStore GetDataStore( string name );
		void SetDefaultTheme( string theme );
		void SetSubmitInitialConfig( IGxContext context );
		void CommitDataStores( string name );
		void CloseConnections( );
		short Gx_err { get; set; }
	}

	public class GxContext : IGxContext {
		public Dictionary<string, IGxDataStore> DataStores = new Dictionary<string, IGxDataStore>();
		string theme ;
		public short Gx_err { get; set; }
		public IGxDataStore GetDataStore( string name ) { return DataStores[name]; }
		public void SetDefaultTheme( string theme ) { this.theme = theme; }
		public void SetSubmitInitialConfig( IGxContext context ) { theme = ((GxContext)context).theme; }
		/// <summary>Commits the open transaction of every data store; the next statement begins a new one.</summary>
		public void CommitDataStores( string name ) { foreach ( IGxDataStore ds in DataStores.Values ) ds.Commit(); }
		public void CloseConnections( ) { foreach ( IGxDataStore ds in DataStores.Values ) ds.Close(); }
	}
}
namespace GeneXus.Data {
	public class SmartCacheProvider {
		public Dictionary<string, DateTime> Updated = new Dictionary<string, DateTime>();
		public void SetUpdated( string table ) { Updated[table] = DateTime.Now; }
	}

	public interface IGxDataStore {
		SmartCacheProvider SmartCacheProvider { get; }
		NpgsqlCommand Command( string sql );
		void Commit( );
		void Close( );
	}

	/// <summary>One connection, opened on first use, with one transaction at a time.</summary>
	public class GxDataStore : IGxDataStore {
		string connectionString ;
		NpgsqlConnection connection ;
		NpgsqlTransaction transaction ;
		public SmartCacheProvider SmartCacheProvider { get; } = new SmartCacheProvider();
		public GxDataStore( string connectionString ) { this.connectionString = connectionString; }
		public NpgsqlCommand Command( string sql )
		{
			if ( connection == null )
			{
				connection = new NpgsqlConnection(connectionString);
				connection.Open();
			}
			transaction ??= connection.BeginTransaction();
			return new NpgsqlCommand(sql, connection, transaction);
		}
		public void Commit( )
		{
			transaction?.Commit();
			transaction = null;
		}
		public void Close( )
		{
			connection?.Close();
			connection = null;
			transaction = null;
		}
	}
}
namespace GeneXus.Data.NTier {
	public static class DataStoreUtil {
		/// <summary>Each line of datastores.cfg is name=connection string.</summary>
		public static void LoadDataStores( IGxContext context )
		{
			foreach ( string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "datastores.cfg")) )
			{
				int eq = line.IndexOf('=');
				if ( eq > 0 ) ((GxContext)context).DataStores[line.Substring(0, eq).Trim()] = new GxDataStore(line.Substring(eq + 1).Trim());
			}
		}
	}

	/// <summary>A procedure's statements, one SQL text per cursor, parameters as $1, $2, ...</summary>
	public abstract class DataStoreHelperBase {
		public abstract string[] getCursors( );
	}

	public interface IDataStoreProvider {
		void execute( int cursor, Object[] parms );
		short getStatus( int cursor );
		void close( int cursor );
	}

	/// <summary>
	/// Runs a helper's statements on the "Default" data store. A select reads its first row into the
	/// cursor's buffers (a bool[] after a value buffer is its null flag) and closes its reader at
	/// once; status 101 means no row. A bool parameter before another one is that one's null flag.
	/// </summary>
	public class DataStoreProvider : IDataStoreProvider {
		IGxDataStore dataStore ;
		string[] cursors ;
		Object[][] buffers ;
		short[] status ;
		public DataStoreProvider( IGxContext context, DataStoreHelperBase helper, Object[][] buffers )
		{
			dataStore = context.GetDataStore("Default");
			cursors = helper.getCursors();
			this.buffers = buffers;
			status = new short[cursors.Length];
		}
		public void execute( int cursor, Object[] parms )
		{
			using NpgsqlCommand cmd = dataStore.Command(cursors[cursor]);
			for ( int i = 0; i < parms.Length; i++ )
			{
				bool isNull = parms[i] is bool && i + 1 < parms.Length && (bool)parms[i++];
				cmd.Parameters.Add(new NpgsqlParameter { Value = isNull ? DBNull.Value : parms[i] });
			}
			using NpgsqlDataReader reader = cmd.ExecuteReader();
			status[cursor] = (short)(reader.Read() ? 0 : 101);
			Object[] buf = buffers[cursor];
			for ( int i = 0, col = 0; status[cursor] == 0 && i < buf.Length; i++, col++ )
			{
				Array value = (Array)buf[i];
				Type type = value.GetType().GetElementType();
				object read = reader.IsDBNull(col) ? null : type == typeof(DateTime) ? reader.GetDateTime(col) : Convert.ChangeType(reader.GetValue(col), type);
				value.SetValue(read ?? (type == typeof(string) ? "" : Activator.CreateInstance(type)), 0);
				if ( i + 1 < buf.Length && buf[i + 1] is bool[] && type != typeof(bool) ) ((bool[])buf[++i])[0] = read == null;
			}
		}
		public short getStatus( int cursor ) { return status[cursor]; }
		public void close( int cursor ) { status[cursor] = 101; }
	}
}
namespace GeneXus.Procedure {
	public class GXProcedure {
		public IGxContext context ;
		public bool IsMain ;
		public msglist GX_msglist = new msglist();
		public virtual void initialize( ) { }
		/// <summary>Nothing is left to end here: cleanup has closed what the program opened.</summary>
		public void exitApplication( ) { }
	}
}
namespace GeneXus.Utils {
	public class msglist : List<string> {
		public void addItem( string message ) { Add(message); }
	}

	public static class StringUtil {
		public static string Trim( string s ) { return s.Trim(); }
		/// <summary>From the 1-based position, at most length characters, stopping at the end.</summary>
		public static string Substring( string s, int from, int length )
		{
			int start = Math.Min(Math.Max(from - 1, 0), s.Length);
			return s.Substring(start, Math.Min(length, s.Length - start));
		}
		public static string Str( decimal value, int length, int decimals )
		{
			return Math.Round(value, decimals).ToString("F" + decimals, CultureInfo.InvariantCulture).PadLeft(length);
		}
		public static int StrCmp( string a, string b ) { return string.CompareOrdinal(a, b); }
	}

	public static class DateTimeUtil {
		public static DateTime ResetTime( DateTime date ) { return date.Date; }
	}

	public static class GXUtil {
		public static void SaveToEventLog( string source, Exception e ) { Console.Error.WriteLine(source + ": " + e); }
	}

	/// <summary>Base of the SDT classes: ToXml serializes their public members with XmlSerializer.</summary>
	public class GxUserType {
		public string ToXml( bool includeHeader, bool includeState, string name, string nameSpace )
		{
			StringWriter text = new StringWriter();
			using ( XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = !includeHeader }) )
			{
				new XmlSerializer(GetType(), null, Type.EmptyTypes, new XmlRootAttribute(name) { Namespace = nameSpace }, nameSpace).Serialize(writer, this, new XmlSerializerNamespaces(new[] { new XmlQualifiedName("", nameSpace) }));
			}
			return text.ToString();
		}
	}
}
