/*
 * Bridges COM callers to a WCF service. Each forwarding method casts or wraps its COM variant
 * arguments into the shapes the service contract takes, calls the same-named operation on the
 * channel held in com, and turns failures into COMException. Set_Appserver opens the channel and
 * ProgramLogin records the login input; both are saved in fields so InicializaServer can open a
 * new channel and repeat the login after a communication error or timeout. Some methods then retry
 * the call once on the new channel, while others report the fixed inactivity message or return an
 * error code. Dispose closes or aborts the channel.
 */
namespace KNmICSGCBD
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// AutoDual generates a class interface that exposes every public member to both early-bound
	/// and late-bound COM clients, and the ProgId is the name those clients use to create the
	/// object.
	/// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Guid("60723AB5-625C-4DB1-B9B9-581598EB9FDE")]
	[ProgId("KNmICSGCBD.KNmICSGC")]
	public class KNmICSGC: IRemoteGateway, Midas.IAppServer, IDisposable
	{
		/// <summary>
		/// Client channel to the service, null until Set_Appserver runs. Every use of it sits
		/// inside a try block, so a call made before Set_Appserver surfaces as a COMException.
		/// </summary>
		private KNmICSGCBD.ServiceReference.IKNmICSGCWCF com;
		/// <summary>
		/// Login input last passed to ProgramLogin, kept so that InicializaServer can replay the
		/// same login on a new channel.
		/// </summary>
		private object g_data_in;
		/// <summary>
		/// Outputs of the replayed login, written only through InicializaServer. Only g_Txterror is
		/// read, as the error text when that login returns 1.
		/// </summary>
		private object g_data_out;
		private string g_Txterror;
		/// <summary>
		/// Arguments of the last Set_Appserver call, reused by InicializaServer to build the
		/// replacement channel.
		/// </summary>
		private string g_valueA;
		private string g_valueB;
		/// <summary>
		/// Fixed user-facing text saying the idle time was exceeded and asking the user to log in
		/// again. It is appended to the exception type name when a timeout or communication failure
		/// is reported instead of retried.
		/// </summary>
		private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

		public KNmICSGC()
		{
		}

		public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
		{
			// FaultException derives from CommunicationException, so its handler must come first.
			// Otherwise faults raised by the service would trigger a reconnect and retry instead
			// of being reported.
			try
			{
				object result;
				result = com.AS_ApplyUpdates(ProviderName,Delta,MaxErrors,out ErrorCount,ref OwnerData);
				// A null result becomes DBNull.Value, so the COM caller receives a Null variant
				// rather than Empty.
				if(result == null)
				{
					return DBNull.Value;
				}
				return result;
			}
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException)
			{
				// Reconnects and logs in again, then repeats the call once. An exception from this
				// second call is not caught by the sibling handlers and reaches the caller
				// unwrapped.
				InicializaServer();
				object result;
				result = com.AS_ApplyUpdates(ProviderName,Delta,MaxErrors,out ErrorCount,ref OwnerData);
				if(result == null)
				{
					return DBNull.Value;
				}
				return result;
			}
			catch(System.TimeoutException)
			{
				// A timeout is handled like a lost connection: reconnect, log in and retry once.
				InicializaServer();
				object result;
				result = com.AS_ApplyUpdates(ProviderName,Delta,MaxErrors,out ErrorCount,ref OwnerData);
				if(result == null)
				{
					return DBNull.Value;
				}
				return result;
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + Ex.Message);
			}
		}

		public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
		{
			// The service receives an empty string rather than a null command text.
			if(CommandText == null)
			{
				CommandText ="";
			}
			// A DBNull parameter set becomes an empty string, which the next step wraps, so the
			// service gets a one-element array holding an empty string.
			if(Params is DBNull)
			{
				Params = "";
			}
			object[] paramAs;
			// An object array passes through as is. Any other value, for example a single integer
			// 5, is wrapped as the one-element array {5}, because the contract takes object[].
			if(Params is object[] && (!(Params is DBNull)))
			{
				paramAs = ((object[])Params);
			}
			else
			{
				paramAs = new object[ ]{Params};
			}
			try
			{
				object result;
				result = com.AS_GetRecords(ProviderName,Count,out RecsOut,Options,CommandText,
					ref paramAs, ref OwnerData);
				// After the call, the caller's Params is reset to an empty string, and the array
				// the service returned in paramAs is not handed back.
				Params = "";
				return result;

			}
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException)
			{
				InicializaServer();
				object result;
				result = com.AS_GetRecords(ProviderName,Count,out RecsOut,Options,CommandText,
					ref paramAs, ref OwnerData);
				Params = "";
				return result;
			}
			catch(System.TimeoutException)
			{
				InicializaServer();
				object result;
				result = com.AS_GetRecords(ProviderName,Count,out RecsOut,Options,CommandText,
					ref paramAs, ref OwnerData);
				Params = "";
				return result;
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + Ex.Message);
			}
		}

		public object AS_DataRequest(string ProviderName, object Data)
		{
			object[] dataAs;
			// This cast runs before the try block. A Data value that is neither DBNull nor an
			// object array therefore throws InvalidCastException directly rather than a
			// COMException, while null passes through as a null array.
			if(!(Data is DBNull))
			{
				dataAs = ((object[])Data);
			}
			else
			{
				dataAs = new object[]{""};
			}
			try
			{
				return (com.AS_DataRequest(ProviderName, dataAs));
			}
			
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException)
			{
				// Only a communication failure reconnects and retries here; a timeout is reported
				// with the inactivity message.
				InicializaServer();
				return com.AS_DataRequest(ProviderName, dataAs);
			}
			catch(System.TimeoutException te)
			{
				throw new COMException(te.GetType().FullName + Message);
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + Ex.Message);
			}
		}

		public object AS_GetProviderNames()
		{
			try
			{
				return(com.AS_GetProviderNames());
			}
			
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException)
			{
				InicializaServer();

				return com.AS_GetProviderNames();
			}
			catch(System.TimeoutException te)
			{
				throw new COMException(te.GetType().FullName + Message);
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + Ex.Message);
			}
		}

		public object AS_GetParams(string ProviderName, ref object OwnerData)
		{
			try
			{
				return(com.AS_GetParams(ProviderName, ref OwnerData));
			}
			
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException)
			{
				InicializaServer();

				return com.AS_GetParams(ProviderName, ref OwnerData);
			}
			catch(System.TimeoutException te)
			{
				throw new COMException(te.GetType().FullName + Message);
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + Ex.Message);
			}
		}

		public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
		{
			try
			{
				return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
			}
			
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException)
			{
				InicializaServer();

				return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
			}
			catch(System.TimeoutException te)
			{
				throw new COMException(te.GetType().FullName + Message);
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + Ex.Message);
			}
		}

		public void  AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
		{
			try
			{
				com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
			}
			
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException ce)
			{
				// Unlike the other AS_ methods, a communication failure here is reported as a
				// COMException carrying the original message, and no reconnect is attempted.
				throw new COMException(ce.Message);
			}
			catch(System.TimeoutException te)
			{
				throw new COMException(te.GetType().FullName + Message);
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + Ex.Message);
			}
		}

		public int ProgramLogin(System.Object p_data_in, out System.Object p_data_out, out string p_txtError)
		{
			try
			{
				// Stored before the cast, so InicializaServer can later replay exactly this input.
				g_data_in = p_data_in;
				Object[] lData_in = (Object[])p_data_in;
				Object[] lData_out;
				int lnResultado = com.ProgramLogin(lData_in, out lData_out, out p_txtError);
				p_data_out = lData_out;
				return lnResultado;
			}
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException ce)
			{
				
				// Communication failures and timeouts do not throw here. The method returns 0,
				// sets the output to a boxed 0 instead of an array, and passes the exception
				// message out as the error text.
				p_data_out = 0; 
				p_txtError = ce.Message;
				return 0;
			}
			catch(System.TimeoutException te)
			{
				
				p_data_out = 0; 
				p_txtError = te.Message;
				return 0;
			}
			catch(Exception Ex)
			{
				// Unlike the other methods, this general handler keeps only the message, without
				// the exception type name.
				throw new COMException(Ex.Message);
			}
		}
		public int Generic(System.Object pDataIN, out System.Object pDataOUT)
		{
			//En este punto se llama a la peticion del cliente Generic();
			Object[] DataIN_As;
			// A DBNull input is replaced by a fixed one-element array. The cast in the else branch
			// runs outside the try, so a non-array input throws InvalidCastException unwrapped.
			if(pDataIN is System.DBNull)
			{
				DataIN_As = new Object[]{"1że"};
			}
			else
			{
				DataIN_As = (Object[])pDataIN;}
			try
			{
				Object[] lData_out;
				int lnResultado = com.Generic(DataIN_As, out lData_out);
				pDataOUT = lData_out;
				return lnResultado;
			}
			
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException ce)
			{
				// No reconnect happens here: communication failures and timeouts both surface as
				// the type name followed by the inactivity message.
				throw new COMException(ce.GetType().FullName + Message);
			}
			catch(System.TimeoutException te)
			{
				throw new COMException(te.GetType().FullName + Message);
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + Ex.Message);
			}
		}
		public System.DateTime BuscarFechaServidor()
		{
			try
			{
				return com.BuscarFechaServidor();
			}
			
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException ce)
			{
				// From this method on, the messages put two spaces between the type name and the
				// text.
				throw new COMException(ce.GetType().FullName + "  " + Message);
			}
			catch(System.TimeoutException te)
			{
				throw new COMException(te.GetType().FullName + "  " + Message);
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
			}
		}
		public void ActualizarSalidas(string pStCodProg)
		{
			try
			{
				com.ActualizarSalidas(pStCodProg);
			}
			
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException ce)
			{
				throw new COMException(ce.GetType().FullName + "  " + Message);
			}
			catch(System.TimeoutException te)
			{
				throw new COMException(te.GetType().FullName + "  " + Message);
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
			}
		}
		public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, 
			string pStCodUsua, out System.Object pDataOUT)
		{
			try
			{
				// This cast is inside the try, so a non-array argument becomes a COMException that
				// starts with the InvalidCastException type name.
				Object[] InputPrograma = (System.Object[]) pArrPrograma;
				Object[] OutputPrograma;
				com.BuscarPathProgramaArreglo(InputPrograma, pStParams, pStTipUsua, pStCodUsua, out OutputPrograma);
				pDataOUT = OutputPrograma;
			}
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException ce)
			{
				throw new COMException(ce.GetType().FullName + "  " + Message);
			}
			catch(System.TimeoutException te)
			{
				throw new COMException(te.GetType().FullName + "  " + Message);
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
			}
		}
		public int GenerarRMT(System.Object pDataIN)
		{
			try
			{
				Object[] DataIN_As = (Object[]) pDataIN;
				return com.GenerarRMT(DataIN_As);
			}
			
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException ce)
			{
				throw new COMException(ce.GetType().FullName + "  " + Message);
			}
			catch(System.TimeoutException te)
			{
				throw new COMException(te.GetType().FullName + "  " + Message);
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
			}
		}
		public void AsignaEmpresa(System.Object pDataIN)
		{
			try
			{
				Object[] DataIN_As = (Object[]) pDataIN;
				com.AsignaEmpresa(DataIN_As);
			}
			
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException ce)
			{
				throw new COMException(ce.GetType().FullName + "  " + Message);
			}
			catch(System.TimeoutException te)
			{
				throw new COMException(te.GetType().FullName + "  " + Message);
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
			}
		}
		public int EjecutarSQL(Object pDataIN, out System.Object pDataOUT, out string pStError)
		{
			try
			{
				Object[] DataIN_As = (Object[])pDataIN;
				Object[] OutputDT;
				int liResult = com.EjecutarSQL(DataIN_As, out OutputDT, out pStError);
				pDataOUT = OutputDT;
				return liResult;
			}
			
			catch(System.ServiceModel.FaultException fe)
			{
				throw new COMException(fe.Message);
			}
			catch(System.ServiceModel.CommunicationException)
			{
				// Reconnects, logs in and reruns the call once with the same input. The input is
				// cast again because the variable from the first cast is scoped to the try block.
				InicializaServer();
				Object[] DataIN_As = (Object[])pDataIN;
				Object[] OutputDT;
				int liResult = com.EjecutarSQL(DataIN_As, out OutputDT, out pStError);
				pDataOUT = OutputDT;
				return liResult;
			}
			catch(System.TimeoutException)
			{
				InicializaServer();
				Object[] DataIN_As = (Object[])pDataIN;
				Object[] OutputDT;
				int liResult = com.EjecutarSQL(DataIN_As, out OutputDT, out pStError);
				pDataOUT = OutputDT;
				return liResult;
			}
			catch(Exception Ex)
			{
				throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
			}
		}

		/// <summary>
		/// Rebuilds the channel from the saved Set_Appserver arguments and replays the saved login,
		/// so it depends on values left by earlier Set_Appserver and ProgramLogin calls. If that
		/// login returns 1, its error text is thrown as a COMException, which propagates out of the
		/// calling catch handler.
		/// </summary>
		private void InicializaServer()
		{
			Set_Appserver(g_valueA, g_valueB);
			if(ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
			{
				throw new COMException(g_Txterror);
			}
		}

		public void Set_Appserver(string valueA, string valueB)
		{
			// Saved before the channel is built, so a later InicializaServer can rebuild it with
			// the same values.
			g_valueA = valueA;
			g_valueB = valueB;
			// The previous channel is aborted, not closed: after a connection loss it may be
			// faulted, or its server gone. Later operations use the newest channel.
			if(com != null)
			{
				((System.ServiceModel.IClientChannel)com).Abort();
			}
			com = new KactusDiscovery.ServiceWrapper<KNmICSGCBD.ServiceReference.IKNmICSGCWCF>(valueA, valueB).Channel;
		}

		public void Dispose()
		{
			if(com != null)
			{
				System.ServiceModel.IClientChannel channel = (System.ServiceModel.IClientChannel)com;
				// Calling Close on a faulted channel throws, so a faulted channel is aborted
				// instead and the method returns.
				if(channel.State == System.ServiceModel.CommunicationState.Faulted)
				{
					channel.Abort();
					return;
				}
				channel.Close();
			}
		}
	}
}
