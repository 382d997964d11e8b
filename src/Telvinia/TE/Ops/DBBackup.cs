/*
 * Writes one backup file holding up to three database dumps, translation, terminology and
 * translation memory, each only when its flag is set. Each dump comes from running the external
 * tool at pgdump into a temp file and is gzip-compressed in memory; the file then gets an ASCII
 * header, a block of lengths and names, and the compressed blobs in that order. DBRestor reads
 * this exact layout, so field order and widths must change in both classes together.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.IO.Compression;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	class DBBackup
	{
		readonly SessionIF s;
		readonly string pgdump;
		readonly bool trn,trm,tm;
		readonly string fn;

		public DBBackup(SessionIF s,string pgdump,bool trn,bool trm,bool tm,string fn)
		{ this.s=s; this.pgdump=pgdump; this.trn=trn; this.trm=trm; this.tm=tm; this.fn=fn; }

		public void Run(PrgSinkIF ps)
		{
			int lenTrans=0,lenTerms=0,lenTransDict=0;
			var m1=new MemoryStream();
			var m2=new MemoryStream();
			var m3=new MemoryStream();
			byte[] buffTermName=new byte[0],buffTmName=new byte[0];
			using (var fs=File.Create(fn))
			{
				var buffHead=Encoding.ASCII.GetBytes("DCCTEBACKUP");
				fs.Write(buffHead,0,buffHead.Length);

				// transl
				if (trn)
				{
					// Split as name@host:port: "proj@srv:5432" dumps database trans_proj on srv,
					// port 5432.
					var dba=s.DS.Filename.Split('@',':');
					var bb=DumpDatabase(dba[1],int.Parse(dba[2]),"trans_"+dba[0],pgdump,out int exitcode,out string err);
					if (exitcode!=0) throw new Exception(err);
					lenTrans=bb.Length;
					// leaveOpen keeps m1 usable after the GZipStream is disposed, and that
					// disposal flushes the last compressed block before ToArray.
					using (var z=new GZipStream(m1,CompressionMode.Compress,true))
						z.Write(bb,0,lenTrans);
				}

				// term
				if (trm)
				{
					var dba=s.Terminologies.Selected.NameFull.Split('@',':');
					var bb=DumpDatabase(dba[1],int.Parse(dba[2]),"term_"+dba[0],pgdump,out int exitcode,out string err);
					if (exitcode!=0) throw new Exception(err);
					lenTerms=bb.Length;
					using (var z=new GZipStream(m2,CompressionMode.Compress,true))
						z.Write(bb,0,lenTerms);
					// Only the bare name is stored; restore adds the term_ prefix again and takes
					// host and port from its own target address.
					buffTermName=Encoding.UTF8.GetBytes(dba[0]);
				}
				// tm
				if (tm)
				{
					var dba=s.TM.Name.Split('@',':');
					var bb=DumpDatabase(dba[1],int.Parse(dba[2]),"tm_"+dba[0],pgdump,out int exitcode,out string err);
					if (exitcode!=0) throw new Exception(err);
					lenTransDict=bb.Length;
					using (var z=new GZipStream(m3,CompressionMode.Compress,true))
						z.Write(bb,0,lenTransDict);
					buffTmName=Encoding.UTF8.GetBytes(dba[0]);
				}

				var l1buff=m1.ToArray();
				var l2buff=m2.ToArray();
				var l3buff=m3.ToArray();

				// L1
				var buff=BitConverter.GetBytes(lenTrans);
				// Each length is a 4-byte Int32 in machine byte order; a skipped section has 0 for
				// both its lengths.
				fs.Write(buff,0,buff.Length);
				// L1C
				buff=BitConverter.GetBytes(l1buff.Length);
				fs.Write(buff,0,buff.Length);

				//L2
				buff=BitConverter.GetBytes(lenTerms);
				fs.Write(buff,0,buff.Length);
				// L2C
				buff=BitConverter.GetBytes(l2buff.Length);
				fs.Write(buff,0,buff.Length);
				// L2N
				buff=BitConverter.GetBytes(buffTermName.Length);
				fs.Write(buff,0,buff.Length);
				if (buffTermName.Length>0)
					fs.Write(buffTermName,0,buffTermName.Length);

				//L3
				buff=BitConverter.GetBytes(lenTransDict);
				fs.Write(buff,0,buff.Length);
				// L3C
				buff=BitConverter.GetBytes(l3buff.Length);
				fs.Write(buff,0,buff.Length);
				// L3N
				buff=BitConverter.GetBytes(buffTmName.Length);
				fs.Write(buff,0,buff.Length);
				if (buffTmName.Length>0)
					fs.Write(buffTmName,0,buffTmName.Length);

				// L12Data
				fs.Write(l1buff,0,l1buff.Length);
				fs.Write(l2buff,0,l2buff.Length);
				fs.Write(l3buff,0,l3buff.Length);
			}
		}

		byte[] DumpDatabase(DBAccess dba,string dbn,string pgdump,out int exitcode,out string output)
		{
			// The temp file is deleted in finally even when the tool or the read fails.
			var fn=Path.GetTempFileName();
			try
			{
				var arguments=$"-v -O -h{dba.Server} -p{dba.Serverport.Port} -U{s.Username} -w -Fc -f \"{fn}\" \"{dbn}\"";

				var p=Process.Start(new ProcessStartInfo(pgdump,Encoding.Default.GetString(Encoding.UTF8.GetBytes(arguments)))
					{CreateNoWindow=true,UseShellExecute=false,RedirectStandardError=true,EnvironmentVariables={["PGPASSWORD"]=dba.getPWWithSalt(dba.crd.pw)}});
				// stderr is drained before WaitForExit so a full pipe cannot stall the tool.
				output=p.StandardError.ReadToEnd();
				p.WaitForExit();
				exitcode=p.ExitCode;
				p.Close();
				return File.ReadAllBytes(fn);
			}
			finally
			{ File.Delete(fn); }
		}
		byte[] DumpDatabase(string host,int port,string dbn,string pgdump,out int exitcode,out string output)
		{
			var dba=new DBAccess(host,port,s.Username,s.PasswordPlain);
			return DumpDatabase(dba,dbn,pgdump,out exitcode,out output);
		}
	}
}
