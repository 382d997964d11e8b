/*
 * Restores databases from a file written by DBBackup. Header lengths and names are read and
 * checked against the file size, each present blob is inflated into a buffer of its recorded size,
 * then for each selected section the target database is dropped, recreated empty and filled by the
 * external tool at pgrestore. Finally the translation database's dictionary table is repointed at
 * the restored terminology and memory. Failures surface as exceptions.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;

namespace Telvinia.TE.Ops
{
	class DBRestor
	{
		readonly SessionIF s;
		readonly string pgrestore;
		readonly bool trn,trm,tm;
		readonly string fn;
		readonly TEMasterDBIF tem;
		readonly FullDBAddress dbaddr;

		public DBRestor(SessionIF s,TEMasterDBIF tem,FullDBAddress dbaddr,string pgrestore,bool trn,bool trm,bool tm,string fn)
		{
			this.s=s;
			this.pgrestore=pgrestore;
			this.tem=tem;
			this.dbaddr=dbaddr;
			this.trn=trn;
			this.trm=trm;
			this.tm=tm;
			this.fn=fn;
		}

		public void Run(PrgSinkIF ps)
		{
			string termName="",tmName="";
			using (var fs=new FileStream(fn,FileMode.Open))
			{
				// Skips past the 11-byte header written by DBBackup.
				var buffHead="DCCTEBACKUP".Length;
				var buffHeadR=new byte[buffHead];
				fs.Read(buffHeadR,0,buffHead);
				var b4=new byte[4];
				// L1, L2, L3
				var l1=ReadLength(fs,b4,false);
				// Compressed and name lengths must fit in the bytes left in the file; uncompressed
				// sizes only need to be non-negative, as they describe inflated data.
				var zl1=ReadLength(fs,b4,true);

				var l2=ReadLength(fs,b4,false);
				var zl2=ReadLength(fs,b4,true);
				var l2n=ReadLength(fs,b4,true);
				var l2nb=new byte[l2n];
				fs.Read(l2nb,0,l2n);
				termName=Encoding.UTF8.GetString(l2nb);

				var l3=ReadLength(fs,b4,false);
				var zl3=ReadLength(fs,b4,true);
				var l3n=ReadLength(fs,b4,true);
				var l3nb=new byte[l3n];
				fs.Read(l3nb,0,l3n);
				tmName=Encoding.UTF8.GetString(l3nb);

				// A section with length 0 has no blob, so skipping its read keeps the following
				// reads aligned.
				var buff2=new byte[zl1];
				var buff1=new byte[l1];
				if (l1>0)
				{
					fs.Read(buff2,0,zl1);
					// The MemoryStream wraps buff1 at a fixed size, so inflating more bytes than
					// l1 throws instead of growing the buffer.
					using (var z=new GZipStream(new MemoryStream(buff2),CompressionMode.Decompress))
						z.CopyTo(new MemoryStream(buff1));
				}
				var buff4=new byte[zl2];
				var buff3=new byte[l2];
				if (l2>0)
				{
					fs.Read(buff4,0,zl2);
					using (var ms4=new MemoryStream(buff4))
					using (var z=new GZipStream(ms4,CompressionMode.Decompress))
						z.CopyTo(new MemoryStream(buff3));
				}

				var buff6=new byte[zl3];
				var buff5=new byte[l3];
				if (l3>0)
				{
					fs.Read(buff6,0,zl3);
					using (var ms6=new MemoryStream(buff6))
					using (var z=new GZipStream(ms6,CompressionMode.Decompress))
						z.CopyTo(new MemoryStream(buff5));
				}

				var e=0;
				var errtxt="";
				if (trn)
				{
					// The existing database is dropped first and a false result aborts before
					// anything is created; the translation database takes its name from dbaddr,
					// not from the file.
					if (!tem.DeleteDatabase("trans_"+dbaddr.dbname))
						throw new Exception();
					tem.CreateDatabase(dbaddr.dbname,EnumTelviniaDBType.Translation,false);
					var tcd=dbaddr.NewDB("trans_"+dbaddr.dbname);
					RestoreDatabase(buff1,tcd,tem.Creds,pgrestore,out e,out errtxt);
					if (e!=0)
						throw new Exception(errtxt);
				}
				if (trm)
				{
					if (!tem.DeleteDatabase("term_"+termName))
						throw new Exception();
					tem.CreateDatabase(termName,EnumTelviniaDBType.Terminology,false);
					var tcd=dbaddr.NewDB("term_"+termName);
					RestoreDatabase(buff3,tcd,tem.Creds,pgrestore,out e,out errtxt);
					if (e!=0)
						throw new Exception(errtxt);
				}
				if (tm)
				{
					if (!tem.DeleteDatabase("tm_"+tmName))
						throw new Exception();
					tem.CreateDatabase(tmName,EnumTelviniaDBType.TranslationMemory,false);
					var tcd=dbaddr.NewDB("tm_"+tmName);
					RestoreDatabase(buff5,tcd,tem.Creds,pgrestore,out e,out errtxt);
					if (e!=0)
						throw new Exception(errtxt);
				}
			}

			// Opened after the file is closed, on the translation database named by dbaddr,
			// whichever sections were restored.
			using (var con1=DBFacFac.PrvPG(dbaddr.ServerPort,tem.Creds,"trans_"+dbaddr.dbname,true).OpenConnection(false))
			{
				if (trm)
				{
					// Each restored dictionary replaces all rows of its type with one entry such
					// as abc@host:5432, built from the target server and port.
					con1.CreateCommand("delete from tbl_dictionaries where dictionarytype='PGTerm'").ExecuteNonQuery();
					InsertDictionary(con1,$"{termName}@{dbaddr.server}:{dbaddr.port}","insert into tbl_dictionaries values(@name, 'PGTerm')");
				}
				if (tm)
				{
					con1.CreateCommand("delete from tbl_dictionaries where dictionarytype='PGTM'").ExecuteNonQuery();
					InsertDictionary(con1,$"{tmName}@{dbaddr.server}:{dbaddr.port}","insert into tbl_dictionaries values(@name, 'PGTM')");
				}
			}
		}

		static int ReadLength(Stream fs,byte[] b4,bool withinFile)
		{
			fs.Read(b4,0,4);
			var l=BitConverter.ToInt32(b4,0);
			if (l<0 || (withinFile && l>fs.Length-fs.Position))
				throw new InvalidDataException();
			return l;
		}

		/// <summary>
		/// Quotes one argument for Windows command-line parsing: backslashes before a quote are
		/// doubled plus one and trailing ones doubled, so a"b becomes "a\"b" and x\ becomes "x\\".
		/// </summary>
		static string QuoteArg(string a)
		{
			var sb=new StringBuilder("\"");
			var bs=0;
			foreach (var c in a)
			{
				if (c=='\\') { bs++; continue; }
				sb.Append('\\',c=='"' ? bs*2+1 : bs);
				bs=0;
				sb.Append(c);
			}
			sb.Append('\\',bs*2).Append('"');
			return sb.ToString();
		}

		static void InsertDictionary(DbConnection con,string name,string sql)
		{
			// The name is bound as the @name parameter rather than spliced into the SQL text.
			var cmd=con.CreateCommand(sql);
			var prm=cmd.CreateParameter();
			prm.ParameterName="name";
			prm.Value=name;
			cmd.Parameters.Add(prm);
			cmd.ExecuteNonQuery();
		}


		void RestoreDatabase(byte[] buffer,DBAccess dba,string dbn,string pgrestore,out int exitcode,out string output)
		{
			var fn=Path.GetTempFileName();
			try
			{
				File.WriteAllBytes(fn,buffer);
				// Unlike the backup side, connects as the credential user from the master
				// database, with the password passed through PGPASSWORD.
				var arguments=$"-v -O -h{dba.Server} -p{dba.Serverport.Port} -U{dba.crd.un} -w -Fc -d {QuoteArg(dbn)} \"{fn}\"";

				var p=Process.Start(new ProcessStartInfo(pgrestore,Encoding.Default.GetString(Encoding.UTF8.GetBytes(arguments)))
					{CreateNoWindow=true,UseShellExecute=false,RedirectStandardError=true,EnvironmentVariables={["PGPASSWORD"]=dba.getPWWithSalt(dba.crd.pw)}});
				output=p.StandardError.ReadToEnd();
				p.WaitForExit();
				exitcode=p.ExitCode;
				p.Close();
			}
			finally
			{ File.Delete(fn); }
		}
		void RestoreDatabase(byte[] buffer,FullDBAddress ad,Creds crds,string pgrestore,out int exitcode,out string output)
		{
			RestoreDatabase(buffer,new DBAccess(ad.server,ad.port,crds),ad.dbname,pgrestore,out exitcode,out output);
		}
	}
}
