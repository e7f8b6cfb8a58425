namespace KNmICSGCBD.Tests
{
	using System;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.ServiceModel;
	using Xunit;

	/// <summary>
	/// Each test runs KNmICSGC against its own stand-in server on a free loopback port.
	/// </summary>
	public class GatewayTests : IDisposable
	{
		private readonly KNmICSGC gateway = new KNmICSGC();
		private readonly string port;
		private ServiceHost host;
		private object dataOut;
		private string error;
		private object owner;

		public GatewayTests()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
			listener.Stop();
			host = StandIn.AppServer.Open(port);
			gateway.Set_Appserver("127.0.0.1", port);
		}

		public void Dispose()
		{
			host.Abort();
		}

		private int Login(string user)
		{
			return gateway.ProgramLogin(new object[] { user }, out dataOut, out error);
		}

		/// <summary>
		/// The gateway's session ends with the old host, and the new host on the same port knows no
		/// login until one is made again.
		/// </summary>
		private void RestartServer()
		{
			host.Close();
			host = StandIn.AppServer.Open(port);
		}

		[Fact]
		public void LoginReturnsTheUserOrFailsWithItsText()
		{
			Assert.Equal(1, Login(""));
			Assert.Equal("No user given", error);
			Assert.Equal(0, Login("ana"));
			Assert.Equal(new object[] { "ana" }, dataOut);
		}

		[Fact]
		public void GenericEchoesItsInput()
		{
			Login("ana");
			Assert.Equal(2, gateway.Generic(new object[] { "a", 5 }, out dataOut));
			Assert.Equal(new object[] { "a", 5 }, dataOut);
		}

		[Fact]
		public void BuscarFechaServidorGivesTheServerClock()
		{
			Login("ana");
			Assert.InRange(gateway.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
		}

		[Fact]
		public void ActualizarSalidasReachesTheServerSession()
		{
			Login("ana");
			TextWriter console = Console.Out;
			StringWriter written = new StringWriter();
			Console.SetOut(written);
			gateway.ActualizarSalidas("P01");
			Console.SetOut(console);
			Assert.Contains("ana P01", written.ToString());
		}

		[Fact]
		public void BuscarPathProgramaArregloGivesAPathPerProgram()
		{
			Login("ana");
			gateway.BuscarPathProgramaArreglo(new object[] { "P01", "P02" }, "-x", "A", "ana", out dataOut);
			Assert.Equal(new object[] { Path.Combine(Environment.CurrentDirectory, "P01") + " -x", Path.Combine(Environment.CurrentDirectory, "P02") + " -x" }, dataOut);
		}

		[Fact]
		public void GenerarRMTCountsItsInput()
		{
			Login("ana");
			Assert.Equal(3, gateway.GenerarRMT(new object[] { 1, 2, 3 }));
		}

		[Fact]
		public void EjecutarSQLRunsForTheAssignedCompany()
		{
			Login("ana");
			gateway.AsignaEmpresa(new object[] { "07" });
			Assert.Equal(1, gateway.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
			Assert.Equal(new object[] { "SELECT 1", "07" }, dataOut);
		}

		[Fact]
		public void ProviderCallsShareTheRecordStore()
		{
			Login("ana");
			string provider = "clients" + port;
			int count;
			object parameters = "p";
			Assert.Equal(DBNull.Value, gateway.AS_ApplyUpdates(provider, "r1", 0, out count, ref owner));
			Assert.Equal(0, count);
			gateway.AS_Execute(provider, "r2", ref parameters, ref owner);
			// Records come back joined by newlines in the order added: r1 from AS_ApplyUpdates,
			// then r2 from AS_Execute; Count -1 gives both records, Count 1 only the first.
			Assert.Equal("r1\nr2", gateway.AS_GetRecords(provider, -1, out count, 0, null, ref parameters, ref owner));
			Assert.Equal(2, count);
			Assert.Equal("r1", gateway.AS_GetRecords(provider, 1, out count, 0, null, ref parameters, ref owner));
			Assert.Equal(1, count);
			// The Params sent as "p" come back as an empty string.
			Assert.Equal("", parameters);
			Assert.Equal(2, gateway.AS_GetParams(provider, ref owner));
			// Other tests may add providers, so only membership in the semicolon-joined list is
			// checked.
			Assert.Contains(provider, ((string)gateway.AS_GetProviderNames()).Split(';'));
			Assert.Equal(3, gateway.AS_DataRequest(provider, new object[] { 1, 2, 3 }));
			Assert.Equal("row", gateway.AS_RowRequest(provider, "row", 0, ref owner));
		}

		[Fact]
		public void DisposeClosesTheChannel()
		{
			Login("ana");
			gateway.Dispose();
			Assert.Throws<COMException>(() => gateway.BuscarFechaServidor());
		}

		[Fact]
		public void ACallBeforeLoginCarriesTheFaultText()
		{
			COMException e = Assert.Throws<COMException>(() => gateway.Generic(new object[] { 1 }, out dataOut));
			Assert.Equal("This session has not logged in", e.Message);
		}

		[Fact]
		public void DBNullInputsAreReplaced()
		{
			Login("ana");
			// A DBNull input array is replaced by one with a single element, so the echo has
			// length 1.
			Assert.Equal(1, gateway.Generic(DBNull.Value, out dataOut));
			Assert.Single((object[])dataOut);
			int count;
			object parameters = DBNull.Value;
			gateway.AS_GetRecords("empty" + port, -1, out count, 0, null, ref parameters, ref owner);
			// A DBNull Params also comes back as an empty string, and a DBNull Data counts as one
			// element.
			Assert.Equal("", parameters);
			Assert.Equal(1, gateway.AS_DataRequest("empty" + port, DBNull.Value));
		}

		[Fact]
		public void ReconnectReplaysTheLoginOnlyWhereTheCallRetries()
		{
			Login("ana");
			gateway.AsignaEmpresa(new object[] { "07" });
			// Reflection reads the gateway's private field com to keep hold of the channel in use
			// before the restart.
			IClientChannel lost = (IClientChannel)typeof(KNmICSGC).GetField("com", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gateway);
			RestartServer();
			// EjecutarSQL succeeds on the restarted server, which needs a login first, so the
			// gateway logs in again and retries; the old channel ends Closed.
			Assert.Equal(1, gateway.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
			Assert.Equal(CommunicationState.Closed, lost.State);
			RestartServer();
			int count;
			object parameters = DBNull.Value;
			// AS_GetRecords also reconnects and retries; a provider with no records gives an empty
			// string.
			Assert.Equal("", gateway.AS_GetRecords("empty" + port, -1, out count, 0, null, ref parameters, ref owner));
			RestartServer();
			// Generic does not retry: after the restart it throws a COMException with the text
			// checked below, and the following AS_Execute throws as well.
			COMException e = Assert.Throws<COMException>(() => gateway.Generic(new object[] { 1 }, out dataOut));
			Assert.Contains("El tiempo de inactividad", e.Message);
			Assert.Throws<COMException>(() => gateway.AS_Execute("empty" + port, "r", ref parameters, ref owner));
			gateway.Dispose();
		}

		[Fact]
		public void ReconnectWhoseLoginFailsThrowsTheLoginText()
		{
			Login("");
			RestartServer();
			// The login replayed on reconnect reuses the failed empty name, so its error text
			// becomes the COMException message.
			COMException e = Assert.Throws<COMException>(() => gateway.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
			Assert.Equal("No user given", e.Message);
		}
	}
}
