namespace TellaLin.WebServicesClient.Generic {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SummaryServiceSoap", Namespace="http://host.tellalin.de")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TellaLin.Dao.Core.EntityStub))]
    public class SummaryService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public TellaLin.Facade.TpAuthentication TpAuthenticationValue;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/LoadDailySummary", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.DailyBasedSummaryStub[] LoadDailySummary(System.Guid userId, System.DateTime fromDate, System.DateTime toDate) {
            object[] results = this.Invoke("LoadDailySummary", new object[] {
                        userId,
                        fromDate,
                        toDate});
            return ((TellaLin.Dao.Users.DailyBasedSummaryStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginLoadDailySummary(System.Guid userId, System.DateTime fromDate, System.DateTime toDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadDailySummary", new object[] {
                        userId,
                        fromDate,
                        toDate}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.DailyBasedSummaryStub[] EndLoadDailySummary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.DailyBasedSummaryStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/CreateSummary", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.SummaryStub CreateSummary(System.Guid userId, int month, int year) {
            object[] results = this.Invoke("CreateSummary", new object[] {
                        userId,
                        month,
                        year});
            return ((TellaLin.Dao.Users.SummaryStub)(results[0]));
        }
        
        public System.IAsyncResult BeginCreateSummary(System.Guid userId, int month, int year, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateSummary", new object[] {
                        userId,
                        month,
                        year}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.SummaryStub EndCreateSummary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.SummaryStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/LoadSummary", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.SummaryStub LoadSummary(System.Guid userId, int month, int year) {
            object[] results = this.Invoke("LoadSummary", new object[] {
                        userId,
                        month,
                        year});
            return ((TellaLin.Dao.Users.SummaryStub)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadSummary(System.Guid userId, int month, int year, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadSummary", new object[] {
                        userId,
                        month,
                        year}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.SummaryStub EndLoadSummary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.SummaryStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/CalculateSummary", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CalculateSummary(System.Guid userId, int month, int year) {
            this.Invoke("CalculateSummary", new object[] {
                        userId,
                        month,
                        year});
        }
        
        public System.IAsyncResult BeginCalculateSummary(System.Guid userId, int month, int year, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CalculateSummary", new object[] {
                        userId,
                        month,
                        year}, callback, asyncState);
        }
        
        public void EndCalculateSummary(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SaveSummary", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.SummaryResult SaveSummary(TellaLin.Dao.Users.SummaryStub current) {
            object[] results = this.Invoke("SaveSummary", new object[] {
                        current});
            return ((TellaLin.Dao.Users.SummaryResult)(results[0]));
        }
        
        public System.IAsyncResult BeginSaveSummary(TellaLin.Dao.Users.SummaryStub current, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SaveSummary", new object[] {
                        current}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.SummaryResult EndSaveSummary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.SummaryResult)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/DeleteSummary", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteSummary(System.Guid userId, int month, int year) {
            this.Invoke("DeleteSummary", new object[] {
                        userId,
                        month,
                        year});
        }
        
        public System.IAsyncResult BeginDeleteSummary(System.Guid userId, int month, int year, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteSummary", new object[] {
                        userId,
                        month,
                        year}, callback, asyncState);
        }
        
        public void EndDeleteSummary(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/GetCountryInformation", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PrilaVia.Model.PublicHolidays.CountryInfo GetCountryInformation(System.Guid userId, System.DateTime currentDate) {
            object[] results = this.Invoke("GetCountryInformation", new object[] {
                        userId,
                        currentDate});
            return ((PrilaVia.Model.PublicHolidays.CountryInfo)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCountryInformation(System.Guid userId, System.DateTime currentDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCountryInformation", new object[] {
                        userId,
                        currentDate}, callback, asyncState);
        }
        
        public PrilaVia.Model.PublicHolidays.CountryInfo EndGetCountryInformation(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PrilaVia.Model.PublicHolidays.CountryInfo)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/DeleteForecastSummaries", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime DeleteForecastSummaries(System.Guid userId) {
            object[] results = this.Invoke("DeleteForecastSummaries", new object[] {
                        userId});
            return ((System.DateTime)(results[0]));
        }
        
        public System.IAsyncResult BeginDeleteForecastSummaries(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteForecastSummaries", new object[] {
                        userId}, callback, asyncState);
        }
        
        public System.DateTime EndDeleteForecastSummaries(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.DateTime)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/GetSummaryLocking", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime[] GetSummaryLocking(System.Guid userId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out System.Nullable<System.DateTime> lockedUpTo) {
            object[] results = this.Invoke("GetSummaryLocking", new object[] {
                        userId});
            lockedUpTo = ((System.Nullable<System.DateTime>)(results[1]));
            return ((System.DateTime[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetSummaryLocking(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSummaryLocking", new object[] {
                        userId}, callback, asyncState);
        }
        
        public System.DateTime[] EndGetSummaryLocking(System.IAsyncResult asyncResult, out System.Nullable<System.DateTime> lockedUpTo) {
            object[] results = this.EndInvoke(asyncResult);
            lockedUpTo = ((System.Nullable<System.DateTime>)(results[1]));
            return ((System.DateTime[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SetSummaryLocking", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetSummaryLocking(System.Guid userId, System.DateTime lockUpTo) {
            this.Invoke("SetSummaryLocking", new object[] {
                        userId,
                        lockUpTo});
        }
        
        public System.IAsyncResult BeginSetSummaryLocking(System.Guid userId, System.DateTime lockUpTo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetSummaryLocking", new object[] {
                        userId,
                        lockUpTo}, callback, asyncState);
        }
        
        public void EndSetSummaryLocking(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/IsSummaryLocked", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsSummaryLocked(System.Guid userId, int month, int year) {
            object[] results = this.Invoke("IsSummaryLocked", new object[] {
                        userId,
                        month,
                        year});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginIsSummaryLocked(System.Guid userId, int month, int year, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsSummaryLocked", new object[] {
                        userId,
                        month,
                        year}, callback, asyncState);
        }
        
        public bool EndIsSummaryLocked(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SearchSummaries", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.SummaryStub[] SearchSummaries(TellaLin.Dao.Users.SummarySearchStub searchCriteria) {
            object[] results = this.Invoke("SearchSummaries", new object[] {
                        searchCriteria});
            return ((TellaLin.Dao.Users.SummaryStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginSearchSummaries(TellaLin.Dao.Users.SummarySearchStub searchCriteria, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchSummaries", new object[] {
                        searchCriteria}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.SummaryStub[] EndSearchSummaries(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.SummaryStub[])(results[0]));
        }
    }
}
