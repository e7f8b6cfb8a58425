namespace KNmICSGCBD.ServiceReference {
    /// <summary>
    /// Interfaz del servicio KNmICSGCWCF
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKNmICSGCWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IKNmICSGCWCF {
        
        /// <summary>
        /// Implementación de método AS_ApplyUpdates para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKNmICSGCWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        /// <summary>
        /// Implementación de método AS_GetRecords para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/AS_GetRecords", ReplyAction="http://kactus/IKNmICSGCWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        /// <summary>
        /// Implementación de método AS_DataRequest para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/AS_DataRequest", ReplyAction="http://kactus/IKNmICSGCWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        /// <summary>
        /// Implementación de método AS_GetProviderNames para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKNmICSGCWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        /// <summary>
        /// Implementación de método AS_GetParams para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/AS_GetParams", ReplyAction="http://kactus/IKNmICSGCWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        /// <summary>
        /// Implementación de método AS_RowRequest para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/AS_RowRequest", ReplyAction="http://kactus/IKNmICSGCWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        /// <summary>
        /// Implementación de método AS_Execute para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/AS_Execute", ReplyAction="http://kactus/IKNmICSGCWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        
        /// <summary>
        /// Implementación de método ProgramLogin para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/ProgramLogin", ReplyAction="http://kactus/IKNmICSGCWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        /// <summary>
        /// Implementación de método Generic para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/Generic", ReplyAction="http://kactus/IKNmICSGCWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        /// <summary>
        /// Implementación de método BuscarFechaServidor para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKNmICSGCWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        /// <summary>
        /// Implementación de método ActualizarSalidas para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/ActualizarSalidas", ReplyAction="http://kactus/IKNmICSGCWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        /// <summary>
        /// Implementación de método BuscarPathProgramaArreglo para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKNmICSGCWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        /// <summary>
        /// Implementación de método GenerarRMT para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/GenerarRMT", ReplyAction="http://kactus/IKNmICSGCWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        /// <summary>
        /// Implementación de método AsignaEmpresa para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/AsignaEmpresa", ReplyAction="http://kactus/IKNmICSGCWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        /// <summary>
        /// Implementación de método EjecutarSQL para KNmICSGCWCF
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmICSGCWCF/EjecutarSQL", ReplyAction="http://kactus/IKNmICSGCWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}
