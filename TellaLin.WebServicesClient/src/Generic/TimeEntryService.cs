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
    [System.Web.Services.WebServiceBindingAttribute(Name="TimeEntryServiceSoap", Namespace="http://host.tellalin.de")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TellaLin.Dao.Core.EntityStub))]
    public class TimeEntryService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public TellaLin.Facade.TpAuthentication TpAuthenticationValue;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/CalcWorktime", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.TimeEntryStub CalcWorktime(TellaLin.Dao.TimeEntries.TimeEntryStub timeEntry) {
            object[] results = this.Invoke("CalcWorktime", new object[] {
                        timeEntry});
            return ((TellaLin.Dao.TimeEntries.TimeEntryStub)(results[0]));
        }
        
        public System.IAsyncResult BeginCalcWorktime(TellaLin.Dao.TimeEntries.TimeEntryStub timeEntry, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CalcWorktime", new object[] {
                        timeEntry}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryStub EndCalcWorktime(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SaveTimeEntry", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.TimeEntryStub SaveTimeEntry(TellaLin.Dao.TimeEntries.TimeEntryStub timeEntry, bool calculateSummary) {
            object[] results = this.Invoke("SaveTimeEntry", new object[] {
                        timeEntry,
                        calculateSummary});
            return ((TellaLin.Dao.TimeEntries.TimeEntryStub)(results[0]));
        }
        
        public System.IAsyncResult BeginSaveTimeEntry(TellaLin.Dao.TimeEntries.TimeEntryStub timeEntry, bool calculateSummary, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SaveTimeEntry", new object[] {
                        timeEntry,
                        calculateSummary}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryStub EndSaveTimeEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SaveTimeEntrySeries", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SaveTimeEntrySeries(TellaLin.Dao.TimeEntries.TimeEntryStub entry) {
            this.Invoke("SaveTimeEntrySeries", new object[] {
                        entry});
        }
        
        public System.IAsyncResult BeginSaveTimeEntrySeries(TellaLin.Dao.TimeEntries.TimeEntryStub entry, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SaveTimeEntrySeries", new object[] {
                        entry}, callback, asyncState);
        }
        
        public void EndSaveTimeEntrySeries(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/CreateNewTimeEntry", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.TimeEntryStub CreateNewTimeEntry(System.Guid userId, System.DateTime baseDate) {
            object[] results = this.Invoke("CreateNewTimeEntry", new object[] {
                        userId,
                        baseDate});
            return ((TellaLin.Dao.TimeEntries.TimeEntryStub)(results[0]));
        }
        
        public System.IAsyncResult BeginCreateNewTimeEntry(System.Guid userId, System.DateTime baseDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateNewTimeEntry", new object[] {
                        userId,
                        baseDate}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryStub EndCreateNewTimeEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/LoadTimeEntry", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.TimeEntryStub LoadTimeEntry(System.Guid timeEntryId) {
            object[] results = this.Invoke("LoadTimeEntry", new object[] {
                        timeEntryId});
            return ((TellaLin.Dao.TimeEntries.TimeEntryStub)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadTimeEntry(System.Guid timeEntryId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadTimeEntry", new object[] {
                        timeEntryId}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryStub EndLoadTimeEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/DeleteTimeEntry", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteTimeEntry(System.Guid timeEntryId) {
            this.Invoke("DeleteTimeEntry", new object[] {
                        timeEntryId});
        }
        
        public System.IAsyncResult BeginDeleteTimeEntry(System.Guid timeEntryId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteTimeEntry", new object[] {
                        timeEntryId}, callback, asyncState);
        }
        
        public void EndDeleteTimeEntry(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SearchTimeEntries", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.TimeEntryStub[] SearchTimeEntries(TellaLin.Dao.TimeEntries.TimeEntryFilterStub filterCriteria) {
            object[] results = this.Invoke("SearchTimeEntries", new object[] {
                        filterCriteria});
            return ((TellaLin.Dao.TimeEntries.TimeEntryStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginSearchTimeEntries(TellaLin.Dao.TimeEntries.TimeEntryFilterStub filterCriteria, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchTimeEntries", new object[] {
                        filterCriteria}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryStub[] EndSearchTimeEntries(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/DeleteTimeEntries", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteTimeEntries(System.Guid[] items) {
            this.Invoke("DeleteTimeEntries", new object[] {
                        items});
        }
        
        public System.IAsyncResult BeginDeleteTimeEntries(System.Guid[] items, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteTimeEntries", new object[] {
                        items}, callback, asyncState);
        }
        
        public void EndDeleteTimeEntries(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/ValidateTimeEntry", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ValidateTimeEntry(TellaLin.Dao.TimeEntries.TimeEntryStub timeEntryToValidate, bool entrySeries) {
            this.Invoke("ValidateTimeEntry", new object[] {
                        timeEntryToValidate,
                        entrySeries});
        }
        
        public System.IAsyncResult BeginValidateTimeEntry(TellaLin.Dao.TimeEntries.TimeEntryStub timeEntryToValidate, bool entrySeries, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ValidateTimeEntry", new object[] {
                        timeEntryToValidate,
                        entrySeries}, callback, asyncState);
        }
        
        public void EndValidateTimeEntry(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/CheckTimeEntryOverlapping", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckTimeEntryOverlapping(TellaLin.Dao.TimeEntries.TimeEntryStub entryToCheckOverlapping) {
            object[] results = this.Invoke("CheckTimeEntryOverlapping", new object[] {
                        entryToCheckOverlapping});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCheckTimeEntryOverlapping(TellaLin.Dao.TimeEntries.TimeEntryStub entryToCheckOverlapping, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckTimeEntryOverlapping", new object[] {
                        entryToCheckOverlapping}, callback, asyncState);
        }
        
        public bool EndCheckTimeEntryOverlapping(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/GetTimeEntryRange", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.TimeEntryRange GetTimeEntryRange(System.Guid userId) {
            object[] results = this.Invoke("GetTimeEntryRange", new object[] {
                        userId});
            return ((TellaLin.Dao.TimeEntries.TimeEntryRange)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTimeEntryRange(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTimeEntryRange", new object[] {
                        userId}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryRange EndGetTimeEntryRange(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryRange)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/GetTimeEntryRangeList", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.TimeEntryRangeProjectionStub[] GetTimeEntryRangeList(TellaLin.Dao.TimeEntries.TimeEntryFilterStub filterCriteria) {
            object[] results = this.Invoke("GetTimeEntryRangeList", new object[] {
                        filterCriteria});
            return ((TellaLin.Dao.TimeEntries.TimeEntryRangeProjectionStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetTimeEntryRangeList(TellaLin.Dao.TimeEntries.TimeEntryFilterStub filterCriteria, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTimeEntryRangeList", new object[] {
                        filterCriteria}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryRangeProjectionStub[] EndGetTimeEntryRangeList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryRangeProjectionStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/MarkTimeEntries", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void MarkTimeEntries(System.Guid[] timeEntryIds, bool paid) {
            this.Invoke("MarkTimeEntries", new object[] {
                        timeEntryIds,
                        paid});
        }
        
        public System.IAsyncResult BeginMarkTimeEntries(System.Guid[] timeEntryIds, bool paid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("MarkTimeEntries", new object[] {
                        timeEntryIds,
                        paid}, callback, asyncState);
        }
        
        public void EndMarkTimeEntries(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/CopyEntries", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CopyEntries(System.Guid userId, TellaLin.Dao.TimeEntries.TimeEntryStub[] entriesToCopy, System.DateTime baseDate) {
            this.Invoke("CopyEntries", new object[] {
                        userId,
                        entriesToCopy,
                        baseDate});
        }
        
        public System.IAsyncResult BeginCopyEntries(System.Guid userId, TellaLin.Dao.TimeEntries.TimeEntryStub[] entriesToCopy, System.DateTime baseDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CopyEntries", new object[] {
                        userId,
                        entriesToCopy,
                        baseDate}, callback, asyncState);
        }
        
        public void EndCopyEntries(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/GetFirstLogonTimePerUser", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.TimeEntries.TimeEntryRangeProjectionStub[] GetFirstLogonTimePerUser(System.Guid[] timeEntryIds) {
            object[] results = this.Invoke("GetFirstLogonTimePerUser", new object[] {
                        timeEntryIds});
            return ((TellaLin.Dao.TimeEntries.TimeEntryRangeProjectionStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetFirstLogonTimePerUser(System.Guid[] timeEntryIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFirstLogonTimePerUser", new object[] {
                        timeEntryIds}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryRangeProjectionStub[] EndGetFirstLogonTimePerUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryRangeProjectionStub[])(results[0]));
        }
    }
}
