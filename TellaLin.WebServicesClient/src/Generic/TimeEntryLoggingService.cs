namespace TellaLin.WebServicesClient.Generic {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TimeEntryLoggingServiceSoap", Namespace="http://host.tellalin.de")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TellaLin.Dao.Core.EntityStub))]
    public class TimeEntryLoggingService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public TellaLin.Facade.TpAuthentication TpAuthenticationValue;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/GetUserLoggingState", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Enums.TimeEntryLoggingState GetUserLoggingState(System.Guid userId) {
            object[] results = this.Invoke("GetUserLoggingState", new object[] {
                        userId});
            return ((TellaLin.Dao.Enums.TimeEntryLoggingState)(results[0]));
        }
        
        public System.IAsyncResult BeginGetUserLoggingState(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUserLoggingState", new object[] {
                        userId}, callback, asyncState);
        }
        
        public TellaLin.Dao.Enums.TimeEntryLoggingState EndGetUserLoggingState(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Enums.TimeEntryLoggingState)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/StartWorkTimeLogging", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void StartWorkTimeLogging(System.Guid userId, System.Guid projectId, string taskDescription) {
            this.Invoke("StartWorkTimeLogging", new object[] {
                        userId,
                        projectId,
                        taskDescription});
        }
        
        public System.IAsyncResult BeginStartWorkTimeLogging(System.Guid userId, System.Guid projectId, string taskDescription, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StartWorkTimeLogging", new object[] {
                        userId,
                        projectId,
                        taskDescription}, callback, asyncState);
        }
        
        public void EndStartWorkTimeLogging(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/StartBreakTimeLogging", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void StartBreakTimeLogging(System.Guid userId) {
            this.Invoke("StartBreakTimeLogging", new object[] {
                        userId});
        }
        
        public System.IAsyncResult BeginStartBreakTimeLogging(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StartBreakTimeLogging", new object[] {
                        userId}, callback, asyncState);
        }
        
        public void EndStartBreakTimeLogging(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/CommitLogging", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CommitLogging(System.Guid userId) {
            this.Invoke("CommitLogging", new object[] {
                        userId});
        }
        
        public System.IAsyncResult BeginCommitLogging(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CommitLogging", new object[] {
                        userId}, callback, asyncState);
        }
        
        public void EndCommitLogging(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/EndLogging", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EndLogging(System.Guid userId) {
            this.Invoke("EndLogging", new object[] {
                        userId});
        }
        
        public System.IAsyncResult BeginEndLogging(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EndLogging", new object[] {
                        userId}, callback, asyncState);
        }
        
        public void EndEndLogging(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/CancelLogging", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CancelLogging(System.Guid userId) {
            this.Invoke("CancelLogging", new object[] {
                        userId});
        }
        
        public System.IAsyncResult BeginCancelLogging(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CancelLogging", new object[] {
                        userId}, callback, asyncState);
        }
        
        public void EndCancelLogging(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/LoadActiveTimeEntry", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.ActiveTimeEntryStub LoadActiveTimeEntry(System.Guid userId) {
            object[] results = this.Invoke("LoadActiveTimeEntry", new object[] {
                        userId});
            return ((TellaLin.Dao.TimeEntries.ActiveTimeEntryStub)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadActiveTimeEntry(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadActiveTimeEntry", new object[] {
                        userId}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.ActiveTimeEntryStub EndLoadActiveTimeEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.ActiveTimeEntryStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SaveActiveTimeEntry", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.ActiveTimeEntryStub SaveActiveTimeEntry(TellaLin.Dao.TimeEntries.ActiveTimeEntryStub timeEntry) {
            object[] results = this.Invoke("SaveActiveTimeEntry", new object[] {
                        timeEntry});
            return ((TellaLin.Dao.TimeEntries.ActiveTimeEntryStub)(results[0]));
        }
        
        public System.IAsyncResult BeginSaveActiveTimeEntry(TellaLin.Dao.TimeEntries.ActiveTimeEntryStub timeEntry, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SaveActiveTimeEntry", new object[] {
                        timeEntry}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.ActiveTimeEntryStub EndSaveActiveTimeEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.ActiveTimeEntryStub)(results[0]));
        }
    }
}
