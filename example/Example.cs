// The start of the library: does what a calling program does with KNmICSGC.
// Usage: mono Example.exe HOST PORT USER
namespace Example
{
	using System;
	using KNmICSGCBD;

	public class Example
	{
		public static void Main(string[] args)
		{
			// One KNmICSGC object is used here as IRemoteGateway and below as Midas.IAppServer, so
			// the provider calls further down run after the login made through this interface.
			KNmICSGC gateway = new KNmICSGC();
			IRemoteGateway remote = gateway;
			// Host and port come from the first two arguments, as the usage line gives, and are
			// set before any call to the server.
			remote.Set_Appserver(args[0], args[1]);
			object dataOut;
			string error;
			int login = remote.ProgramLogin(new object[] { args[2] }, out dataOut, out error);
			Console.WriteLine("ProgramLogin: " + login + " " + error);
			// A result of 1 means the login failed, with the reason in error, so the program stops
			// before any call that needs a logged-in session.
			if(login == 1)
			{
				return;
			}
			// Assigns company "01" to the session before the SQL call below.
			remote.AsignaEmpresa(new object[] { "01" });
			Console.WriteLine("BuscarFechaServidor: " + remote.BuscarFechaServidor());
			int count = remote.Generic(new object[] { "a", "b" }, out dataOut);
			// The cast assumes Generic left an object array in dataOut.
			Console.WriteLine("Generic: " + count + " " + string.Join(",", (object[])dataOut));
			int result = remote.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error);
			Console.WriteLine("EjecutarSQL: " + result + " " + string.Join(",", (object[])dataOut) + " " + error);

			Midas.IAppServer provider = gateway;
			int errors;
			object owner = null;
			provider.AS_ApplyUpdates("clientes", args[2] + " record", 0, out errors, ref owner);
			int recs;
			// Parameters start as DBNull.Value; the tests show the gateway accepts that and hands
			// back an empty string.
			object parameters = DBNull.Value;
			object records = provider.AS_GetRecords("clientes", -1, out recs, 0, "", ref parameters, ref owner);
			Console.WriteLine("AS_GetRecords: " + recs + " " + records);
			Console.WriteLine("AS_GetProviderNames: " + provider.AS_GetProviderNames());
			// After Dispose the gateway's calls throw COMException, as the tests check.
			gateway.Dispose();
		}
	}
}
