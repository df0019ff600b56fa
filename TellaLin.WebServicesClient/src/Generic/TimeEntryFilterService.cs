namespace TellaLin.WebServicesClient.Generic {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TimeEntryFilterServiceSoap", Namespace="http://host.tellalin.de")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TellaLin.Dao.Core.EntityStub))]
    public class TimeEntryFilterService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public TellaLin.Facade.TpAuthentication TpAuthenticationValue;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SaveTimeEntryFilter", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.TimeEntryFilterStub SaveTimeEntryFilter(TellaLin.Dao.TimeEntries.TimeEntryFilterStub timeEntryFilter) {
            object[] results = this.Invoke("SaveTimeEntryFilter", new object[] {
                        timeEntryFilter});
            return ((TellaLin.Dao.TimeEntries.TimeEntryFilterStub)(results[0]));
        }
        
        public System.IAsyncResult BeginSaveTimeEntryFilter(TellaLin.Dao.TimeEntries.TimeEntryFilterStub timeEntryFilter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SaveTimeEntryFilter", new object[] {
                        timeEntryFilter}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryFilterStub EndSaveTimeEntryFilter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryFilterStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/LoadTimeEntryFilter", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.TimeEntryFilterStub LoadTimeEntryFilter(System.Guid timeEntrySearchId) {
            object[] results = this.Invoke("LoadTimeEntryFilter", new object[] {
                        timeEntrySearchId});
            return ((TellaLin.Dao.TimeEntries.TimeEntryFilterStub)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadTimeEntryFilter(System.Guid timeEntrySearchId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadTimeEntryFilter", new object[] {
                        timeEntrySearchId}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryFilterStub EndLoadTimeEntryFilter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryFilterStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SearchTimeEntryFilters", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.TimeEntryFilterStub[] SearchTimeEntryFilters(TellaLin.Dao.TimeEntries.TimeEntryFilterSearchStub searchFilterCriteria) {
            object[] results = this.Invoke("SearchTimeEntryFilters", new object[] {
                        searchFilterCriteria});
            return ((TellaLin.Dao.TimeEntries.TimeEntryFilterStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginSearchTimeEntryFilters(TellaLin.Dao.TimeEntries.TimeEntryFilterSearchStub searchFilterCriteria, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchTimeEntryFilters", new object[] {
                        searchFilterCriteria}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryFilterStub[] EndSearchTimeEntryFilters(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryFilterStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/DeleteTimeEntryFilter", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteTimeEntryFilter(System.Guid filterId) {
            this.Invoke("DeleteTimeEntryFilter", new object[] {
                        filterId});
        }
        
        public System.IAsyncResult BeginDeleteTimeEntryFilter(System.Guid filterId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteTimeEntryFilter", new object[] {
                        filterId}, callback, asyncState);
        }
        
        public void EndDeleteTimeEntryFilter(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/UpdateTimeEntryFilter", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.TimeEntryFilterStub UpdateTimeEntryFilter(TellaLin.Dao.TimeEntries.TimeEntryFilterStub filter) {
            object[] results = this.Invoke("UpdateTimeEntryFilter", new object[] {
                        filter});
            return ((TellaLin.Dao.TimeEntries.TimeEntryFilterStub)(results[0]));
        }
        
        public System.IAsyncResult BeginUpdateTimeEntryFilter(TellaLin.Dao.TimeEntries.TimeEntryFilterStub filter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateTimeEntryFilter", new object[] {
                        filter}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryFilterStub EndUpdateTimeEntryFilter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryFilterStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/BatchFilterUpdate", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void BatchFilterUpdate(TellaLin.Dao.TimeEntries.TimeEntryFilterStub[] toUpdate, System.Guid[] toDelete) {
            this.Invoke("BatchFilterUpdate", new object[] {
                        toUpdate,
                        toDelete});
        }
        
        public System.IAsyncResult BeginBatchFilterUpdate(TellaLin.Dao.TimeEntries.TimeEntryFilterStub[] toUpdate, System.Guid[] toDelete, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BatchFilterUpdate", new object[] {
                        toUpdate,
                        toDelete}, callback, asyncState);
        }
        
        public void EndBatchFilterUpdate(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
}
