/*
 * Declares the COM-visible interface, under a fixed GUID, for the calls that KNmICSGC forwards to
 * the remote service channel. Each call takes or returns plain objects, so COM variants and object
 * arrays can pass through unchanged.
 */
namespace KNmICSGCBD
{
	using System;
	using System.Runtime.InteropServices;

	[ComVisible(true), GuidAttribute("AC3D1BB0-0CF8-47EB-9F87-6A205BFCBA3C")]
	public interface IRemoteGateway
	{
		void Set_Appserver(string valueA, string valueB);
		int ProgramLogin(System.Object p_data_in, out System.Object p_data_out, out string p_txtError);
		int Generic(System.Object pDataIN, out System.Object pDataOUT);
		System.DateTime BuscarFechaServidor();
		void ActualizarSalidas(string pStCodProg);
		void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
		int GenerarRMT(System.Object pDataIN);
		void AsignaEmpresa(System.Object pDataIN);
		int EjecutarSQL(Object pDataIN, out System.Object pDataOUT, out string pStError);
	}
}
