namespace TellaLin.WebServicesClient.Generic {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "1.0.0.0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TellaLin.Dao.Core.EntityStub))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="HolidayServiceSoap", Namespace="http://host.tellalin.de")]
    public class HolidayService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public TellaLin.Facade.TpAuthentication TpAuthenticationValue;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/LoadCountry", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PrilaVia.Model.PublicHolidays.CountryStub LoadCountry(System.Guid countryId) {
            object[] results = this.Invoke("LoadCountry", new object[] {
                        countryId});
            return ((PrilaVia.Model.PublicHolidays.CountryStub)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadCountry(System.Guid countryId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadCountry", new object[] {
                        countryId}, callback, asyncState);
        }
        
        public PrilaVia.Model.PublicHolidays.CountryStub EndLoadCountry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PrilaVia.Model.PublicHolidays.CountryStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/LoadDistrict", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PrilaVia.Model.PublicHolidays.DistrictStub LoadDistrict(System.Guid districtId) {
            object[] results = this.Invoke("LoadDistrict", new object[] {
                        districtId});
            return ((PrilaVia.Model.PublicHolidays.DistrictStub)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadDistrict(System.Guid districtId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadDistrict", new object[] {
                        districtId}, callback, asyncState);
        }
        
        public PrilaVia.Model.PublicHolidays.DistrictStub EndLoadDistrict(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PrilaVia.Model.PublicHolidays.DistrictStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/GetHolidayDefinitionsFromDb", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PrilaVia.Model.PublicHolidays.CountryStub[] GetHolidayDefinitionsFromDb() {
            object[] results = this.Invoke("GetHolidayDefinitionsFromDb", new object[0]);
            return ((PrilaVia.Model.PublicHolidays.CountryStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetHolidayDefinitionsFromDb(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetHolidayDefinitionsFromDb", new object[0], callback, asyncState);
        }
        
        public PrilaVia.Model.PublicHolidays.CountryStub[] EndGetHolidayDefinitionsFromDb(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PrilaVia.Model.PublicHolidays.CountryStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SetHolidayDefinitionsToDb", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetHolidayDefinitionsToDb(PrilaVia.Model.PublicHolidays.CountryStub[] countries) {
            this.Invoke("SetHolidayDefinitionsToDb", new object[] {
                        countries});
        }
        
        public System.IAsyncResult BeginSetHolidayDefinitionsToDb(PrilaVia.Model.PublicHolidays.CountryStub[] countries, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetHolidayDefinitionsToDb", new object[] {
                        countries}, callback, asyncState);
        }
        
        public void EndSetHolidayDefinitionsToDb(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SearchHolidays", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        public TellaLin.Dao.TimeEntries.TimeEntryStub[] SearchHolidays(PrilaVia.Model.PublicHolidays.HolidaySearchStub search) {
            object[] results = this.Invoke("SearchHolidays", new object[] {
                        search});
            return ((TellaLin.Dao.TimeEntries.TimeEntryStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginSearchHolidays(PrilaVia.Model.PublicHolidays.HolidaySearchStub search, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchHolidays", new object[] {
                        search}, callback, asyncState);
        }
        
        public TellaLin.Dao.TimeEntries.TimeEntryStub[] EndSearchHolidays(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.TimeEntries.TimeEntryStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/IsBankHoliday", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsBankHoliday(System.Guid userId, System.DateTime date) {
            object[] results = this.Invoke("IsBankHoliday", new object[] {
                        userId,
                        date});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginIsBankHoliday(System.Guid userId, System.DateTime date, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsBankHoliday", new object[] {
                        userId,
                        date}, callback, asyncState);
        }
        
        public bool EndIsBankHoliday(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/GetCountryCollection", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PrilaVia.Model.PublicHolidays.CountryStub[] GetCountryCollection() {
            object[] results = this.Invoke("GetCountryCollection", new object[0]);
            return ((PrilaVia.Model.PublicHolidays.CountryStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetCountryCollection(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCountryCollection", new object[0], callback, asyncState);
        }
        
        public PrilaVia.Model.PublicHolidays.CountryStub[] EndGetCountryCollection(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PrilaVia.Model.PublicHolidays.CountryStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/GetDistrictCollection", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PrilaVia.Model.PublicHolidays.DistrictStub[] GetDistrictCollection(System.Guid countryId) {
            object[] results = this.Invoke("GetDistrictCollection", new object[] {
                        countryId});
            return ((PrilaVia.Model.PublicHolidays.DistrictStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetDistrictCollection(System.Guid countryId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDistrictCollection", new object[] {
                        countryId}, callback, asyncState);
        }
        
        public PrilaVia.Model.PublicHolidays.DistrictStub[] EndGetDistrictCollection(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PrilaVia.Model.PublicHolidays.DistrictStub[])(results[0]));
        }
    }
}
