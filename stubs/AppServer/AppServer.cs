// Stand-in for the application server: answers the session contract IKNmICSGCWCF over net.tcp,
// computing every result from the arguments, the session or an in-memory store. No database.
namespace StandIn
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.ServiceModel;
	using System.Threading;
	using KNmICSGCBD.ServiceReference;

	// Mono sends a FaultException's own text to the client only with IncludeExceptionDetailInFaults.
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
	public class AppServer : IKNmICSGCWCF
	{
		// Text records per provider name, shared by all sessions.
		private static readonly Dictionary<string, List<string>> store = new Dictionary<string, List<string>>();
		private string user;
		private object company;

		public static void Main(string[] args)
		{
			ServiceHost host = Open(args[0]);
			Console.WriteLine("Application server stand-in listening on net.tcp://127.0.0.1:" + args[0] + "/");
			if(Console.ReadLine() == null)
			{
				Thread.Sleep(Timeout.Infinite);
			}
			host.Close();
		}

		public static ServiceHost Open(string port)
		{
			ServiceHost host = new ServiceHost(typeof(AppServer));
			host.AddServiceEndpoint(typeof(IKNmICSGCWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://127.0.0.1:" + port + "/");
			host.Open();
			return host;
		}

		private void RequireLogin()
		{
			if(user == null)
			{
				throw new FaultException("This session has not logged in");
			}
		}

		private static List<string> Records(string ProviderName)
		{
			List<string> records;
			if(!store.TryGetValue(ProviderName, out records))
			{
				records = new List<string>();
				store[ProviderName] = records;
			}
			return records;
		}

		private void Append(string ProviderName, object record)
		{
			RequireLogin();
			lock(store)
			{
				Records(ProviderName).Add(Convert.ToString(record));
			}
		}

		public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
		{
			string name = pDataIN != null && pDataIN.Length > 0 ? Convert.ToString(pDataIN[0]) : "";
			pDataOUT = new object[0];
			if(name == "")
			{
				pStError = "No user given";
				return 1;
			}
			user = name;
			pDataOUT = new object[] { user };
			pStError = "";
			return 0;
		}

		public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
		{
			Append(ProviderName, Delta);
			ErrorCount = 0;
			return null;
		}

		public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
		{
			Append(ProviderName, CommandText);
		}

		public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
		{
			RequireLogin();
			lock(store)
			{
				List<string> records = Records(ProviderName);
				RecsOut = Count < 0 ? records.Count : Math.Min(Count, records.Count);
				return string.Join("\n", records.GetRange(0, RecsOut));
			}
		}

		public object AS_GetProviderNames()
		{
			RequireLogin();
			List<string> names = new List<string>();
			lock(store)
			{
				foreach(KeyValuePair<string, List<string>> provider in store)
				{
					if(provider.Value.Count > 0)
					{
						names.Add(provider.Key);
					}
				}
			}
			return string.Join(";", names);
		}

		public object AS_GetParams(string ProviderName, ref object OwnerData)
		{
			RequireLogin();
			lock(store)
			{
				return Records(ProviderName).Count;
			}
		}

		public object AS_DataRequest(string ProviderName, object[] Data)
		{
			RequireLogin();
			return Data.Length;
		}

		public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
		{
			RequireLogin();
			return Row;
		}

		public int Generic(object[] pDataIN, out object[] pDataOUT)
		{
			RequireLogin();
			pDataOUT = pDataIN;
			return pDataIN.Length;
		}

		public DateTime BuscarFechaServidor()
		{
			RequireLogin();
			return DateTime.Now;
		}

		public void ActualizarSalidas(string pStCodProg)
		{
			RequireLogin();
			Console.WriteLine("ActualizarSalidas: " + user + " " + pStCodProg);
		}

		public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
		{
			RequireLogin();
			pDataOUT = new object[pArrPrograma.Length];
			for(int i = 0; i < pArrPrograma.Length; i++)
			{
				pDataOUT[i] = Path.Combine(Environment.CurrentDirectory, Convert.ToString(pArrPrograma[i])) + " " + pStParams;
			}
		}

		public int GenerarRMT(object[] pDataIN)
		{
			RequireLogin();
			return pDataIN.Length;
		}

		public void AsignaEmpresa(object[] pDataIN)
		{
			RequireLogin();
			company = pDataIN[0];
		}

		public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
		{
			RequireLogin();
			string statement = Convert.ToString(pDataIN[0]);
			if(statement == "")
			{
				pDataOUT = new object[0];
				pStError = "No statement given";
				return 0;
			}
			pDataOUT = new object[] { statement, company };
			pStError = "";
			return 1;
		}
	}
}
