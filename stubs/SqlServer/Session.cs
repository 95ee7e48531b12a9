// One client connection of the SQL Server stand-in: TDS packets in and out, PRELOGIN (no encryption), LOGIN7
// (any SQL login), SQL batches, RPC calls, transaction manager requests and attention.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.SqlServer
{
	public class Session
	{
		const int PacketSize = 4096;
		const byte Batch = 0x01, Rpc = 0x03, Attention = 0x06, TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
		static int nextSpid = 51;

		readonly TcpClient client;
		readonly Stream stream;
		readonly Server server;
		readonly int spid = Interlocked.Increment(ref nextSpid);
		Executor executor;
		byte packetId;

		public Session(TcpClient client, Server server)
		{
			this.client = client;
			this.server = server;
			stream = client.GetStream();
		}

		public void Run()
		{
			try
			{
				byte type, status;
				byte[] payload;
				while (Read(out type, out status, out payload)) Handle(type, status, payload);
			}
			catch (IOException) { }
			catch (Exception e) { Console.Error.WriteLine("session " + spid + ": " + e); }
			finally
			{
				if (executor != null) executor.Close();
				client.Close();
			}
		}

		#region Packets
		bool Read(out byte type, out byte status, out byte[] payload)
		{
			MemoryStream ms = new MemoryStream();
			byte[] header = new byte[8];
			type = status = 0;
			bool first = true;
			while (true)
			{
				if (!Fill(header)) { payload = null; return false; }
				if (first) { type = header[0]; status = header[1]; first = false; }
				byte[] data = new byte[((header[2] << 8) | header[3]) - 8];
				if (!Fill(data)) { payload = null; return false; }
				ms.Write(data, 0, data.Length);
				if ((header[1] & 0x01) != 0) break;
			}
			payload = ms.ToArray();
			return true;
		}

		bool Fill(byte[] buffer)
		{
			for (int read = 0; read < buffer.Length;)
			{
				int n = stream.Read(buffer, read, buffer.Length - read);
				if (n <= 0) return false;
				read += n;
			}
			return true;
		}

		void Send(byte[] payload)
		{
			int offset = 0;
			do
			{
				int len = Math.Min(PacketSize - 8, payload.Length - offset);
				bool last = offset + len >= payload.Length;
				byte[] packet = new byte[len + 8];
				packet[0] = 0x04;
				packet[1] = (byte)(last ? 0x01 : 0x00);
				packet[2] = (byte)((len + 8) >> 8);
				packet[3] = (byte)(len + 8);
				packet[4] = (byte)(spid >> 8);
				packet[5] = (byte)spid;
				packet[6] = ++packetId;
				Buffer.BlockCopy(payload, offset, packet, 8, len);
				stream.Write(packet, 0, packet.Length);
				offset += len;
			} while (offset < payload.Length);
			stream.Flush();
		}
		#endregion

		static readonly bool trace = Environment.GetEnvironmentVariable("STANDIN_TRACE") != null;

		void Handle(byte type, byte status, byte[] payload)
		{
			if (trace) Console.Error.WriteLine("session " + spid + ": request " + type + ", " + payload.Length + " bytes");
			switch (type)
			{
				case PreLogin: Send(PreLoginResponse()); return;
				case Login7: Send(LoginResponse(payload)); return;
				case Attention: Send(new TokenWriter().Finish(false, false, true)); return;
			}
			if (executor == null) throw new IOException("request before login");
			if ((status & 0x18) != 0) executor.Reset();
			TokenWriter w = new TokenWriter();
			bool rpc = type == Rpc, error = false;
			try
			{
				ByteReader r = new ByteReader(payload);
				r.Pos = (int)r.U32();   // ALL_HEADERS
				switch (type)
				{
					case Batch: executor.Batch(r.Ucs2((payload.Length - r.Pos) / 2), w); break;
					case Rpc: RunRpc(r, w); break;
					case TransactionManager: Transaction(r, w); break;
					default: throw new SqlError(40000, "Unsupported TDS request type " + type + ".");
				}
			}
			catch (AttentionSignal)
			{
				Send(new TokenWriter().Finish(false, false, true));
				return;
			}
			catch (SqlError e)
			{
				error = true;
				w.ProcDepth = 0;
				w.Message(true, e.Number, e.Message, null);
			}
			catch (Exception e) when (!(e is IOException))
			{
				error = true;
				w.ProcDepth = 0;
				w.Message(true, 50000, "SQL Server stand-in: " + e.Message, null);
				Console.Error.WriteLine(e);
			}
			Send(w.Finish(rpc, error));
		}

		/// <summary>Whether the client has sent an attention packet while its request runs.</summary>
		bool AttentionArrived()
		{
			if (client.Available == 0 && client.Client.Poll(0, SelectMode.SelectRead)) throw new IOException("client disconnected");
			if (client.Available < 8) return false;
			byte type, status;
			byte[] payload;
			return Read(out type, out status, out payload) && type == Attention;
		}

		byte[] PreLoginResponse()
		{
			// VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS (off)
			byte[][] options = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, BitConverter.GetBytes(spid), new byte[] { 0 } };
			ByteBuf head = new ByteBuf(), data = new ByteBuf();
			int offset = options.Length * 5 + 1;
			for (int i = 0; i < options.Length; i++)
			{
				head.U8(i).U8(offset >> 8).U8(offset).U8(0).U8(options[i].Length);
				data.Raw(options[i]);
				offset += options[i].Length;
			}
			head.U8(0xFF).Raw(data.ToArray());
			return head.ToArray();
		}

		byte[] LoginResponse(byte[] login)
		{
			ByteReader r = new ByteReader(login);
			Func<int, string> field = at => { r.Pos = at; int off = r.U16(), len = r.U16(); r.Pos = off; return r.Ucs2(len); };
			string user = field(40), database = field(68);
			bool extension = (login[27] & 0x10) != 0;
			TokenWriter w = new TokenWriter();
			try
			{
				// The password in the LOGIN7 record is never read, so any user name gets a
				// session, whereas SQL Server rejects credentials it cannot verify.
				executor = new Executor(server, spid, user, database) { Cancelled = AttentionArrived };
			}
			catch (SqlError e)
			{
				w.Message(true, e.Number, e.Message, null);
				return w.Finish(false, true);
			}
			w.EnvChange(1, executor.Database, "master");
			w.EnvChangeBytes(7, SqlType.Collation, new byte[0]);
			ByteBuf ack = new ByteBuf().U8(1).Raw(new byte[] { 0x74, 0x00, 0x00, 0x04 }).BVarChar("Microsoft SQL Server").Raw(new byte[] { 11, 0, 0x0C, 0x38 });
			w.B.U8(0xAD).U16((int)ack.Length).Raw(ack.ToArray());
			w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
			if (extension) w.B.U8(0xAE).U8(0xFF);
			return w.Finish(false, false);
		}

		void RunRpc(ByteReader r, TokenWriter w)
		{
			int nameLen = r.U16();
			string name = nameLen == 0xFFFF ? ProcById(r.U16()) : r.Ucs2(nameLen);
			r.U16();   // option flags
			List<Arg> args = new List<Arg>();
			while (!r.End)
			{
				Arg a = new Arg { Name = r.BVarChar() };
				if (a.Name.Length == 0) a.Name = null;
				byte flags = r.U8();
				a.Output = (flags & 0x01) != 0;
				a.Default = (flags & 0x02) != 0;
				SqlType.Wire wire = SqlType.ReadTypeInfo(r);
				a.Type = wire.Type;
				a.Value = SqlType.ReadValue(r, wire);
				args.Add(a);
			}
			executor.Rpc(name, args, w);
		}

		static string ProcById(int id)
		{
			// Only procedure id 10 resolves here; SQL Server also accepts its other well-known RPC
			// procedure ids, such as those for sp_prepare and the sp_cursor procedures.
			if (id == 10) return "sp_executesql";
			throw new SqlError(40000, "RPC procedure id " + id + " is not supported by the SQL Server stand-in.");
		}

		void Transaction(ByteReader r, TokenWriter w)
		{
			int request = r.U16();
			switch (request)
			{
				case 5: executor.BeginTran(w); break;
				case 7:
				case 8:
					// The transaction name is read and dropped, so rollback always passes null,
					// while SQL Server rolls back to the named savepoint when one is given.
					r.BVarChar();
					byte flags = r.End ? (byte)0 : r.U8();
					if (request == 7) executor.CommitTran(w); else executor.RollbackTran(null, w);
					if ((flags & 0x01) != 0) executor.BeginTran(w);
					break;
				// Only begin, commit and rollback are served; SQL Server also handles
				// save-transaction and distributed-transaction requests of this type.
				default: throw new SqlError(40000, "Transaction manager request " + request + " is not supported by the SQL Server stand-in.");
			}
			w.Done(0, 0, 0);
		}
	}
}
