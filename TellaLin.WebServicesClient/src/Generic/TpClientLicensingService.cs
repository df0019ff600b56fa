namespace TellaLin.WebServicesClient.Generic {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using TellaLin.Dao.Licensing;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "1.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TpClientLicensingServiceSoap", Namespace="http://host.example")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TellaLin.Dao.Core.EntityStub))]
    public class TpClientLicensingService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public TellaLin.Facade.TpAuthentication TpAuthenticationValue;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/GetLicensingState", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LicensingState GetLicensingState(System.Guid userId, out int daysLeft) {
            object[] results = this.Invoke("GetLicensingState", new object[] {
                        userId});
            daysLeft = ((int)(results[1]));
            return ((LicensingState)(results[0]));
        }

        public System.IAsyncResult BeginGetLicensingState(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLicensingState", new object[] {
                        userId}, callback, asyncState);
        }
        
        public LicensingState EndGetLicensingState(System.IAsyncResult asyncResult, out int daysLeft) {
            object[] results = this.EndInvoke(asyncResult);
            daysLeft = ((int)(results[1]));
            return ((LicensingState)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/AddApplicationLicense", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ApplicationLicenseStub AddApplicationLicense(string licensedFor, string licenseCode) {
            object[] results = this.Invoke("AddApplicationLicense", new object[] {
                        licensedFor,
                        licenseCode});
            return ((ApplicationLicenseStub)(results[0]));
        }
        
        public System.IAsyncResult BeginAddApplicationLicense(string licensedFor, string licenseCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddApplicationLicense", new object[] {
                        licensedFor,
                        licenseCode}, callback, asyncState);
        }
        
        public ApplicationLicenseStub EndAddApplicationLicense(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ApplicationLicenseStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/RemoveApplicationLicense", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveApplicationLicense(System.Guid applicationLicenseId) {
            this.Invoke("RemoveApplicationLicense", new object[] {
                        applicationLicenseId});
        }
        
        public System.IAsyncResult BeginRemoveApplicationLicense(System.Guid applicationLicenseId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveApplicationLicense", new object[] {
                        applicationLicenseId}, callback, asyncState);
        }
        
        public void EndRemoveApplicationLicense(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/RegisterUsers", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RegisterUsers(System.Guid[] userIds) {
            this.Invoke("RegisterUsers", new object[] {
                        userIds});
        }
        
        public System.IAsyncResult BeginRegisterUsers(System.Guid[] userIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RegisterUsers", new object[] {
                        userIds}, callback, asyncState);
        }
        
        public void EndRegisterUsers(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/UnregisterUsers", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UnregisterUsers(System.Guid[] userIds) {
            this.Invoke("UnregisterUsers", new object[] {
                        userIds});
        }
        
        public System.IAsyncResult BeginUnregisterUsers(System.Guid[] userIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UnregisterUsers", new object[] {
                        userIds}, callback, asyncState);
        }
        
        public void EndUnregisterUsers(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/GetApplicationLicenses", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ApplicationLicenseStub[] GetApplicationLicenses() {
            object[] results = this.Invoke("GetApplicationLicenses", new object[0]);
            return ((ApplicationLicenseStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetApplicationLicenses(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetApplicationLicenses", new object[0], callback, asyncState);
        }
        
        public ApplicationLicenseStub[] EndGetApplicationLicenses(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ApplicationLicenseStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/SearchUserLicenses", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserLicenseStub[] SearchUserLicenses(TellaLin.Dao.Users.UserSearchStub search) {
            object[] results = this.Invoke("SearchUserLicenses", new object[] {
                        search});
            return ((UserLicenseStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginSearchUserLicenses(TellaLin.Dao.Users.UserSearchStub search, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchUserLicenses", new object[] {
                        search}, callback, asyncState);
        }
        
        public UserLicenseStub[] EndSearchUserLicenses(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserLicenseStub[])(results[0]));
        }
    }
}
