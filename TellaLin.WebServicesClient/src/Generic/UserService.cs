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
    [System.Web.Services.WebServiceBindingAttribute(Name="UserServiceSoap", Namespace="http://host.example")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TellaLin.Dao.Core.EntityStub))]
    public class UserService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public TellaLin.Facade.TpAuthentication TpAuthenticationValue;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/InvalidateUser", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InvalidateUser(System.Guid userId) {
            this.Invoke("InvalidateUser", new object[] {
                        userId});
        }
        
        public System.IAsyncResult BeginInvalidateUser(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InvalidateUser", new object[] {
                        userId}, callback, asyncState);
        }
        
        public void EndInvalidateUser(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/CreateUser", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.UserStub CreateUser(string logonName) {
            object[] results = this.Invoke("CreateUser", new object[] {
                        logonName});
            return ((TellaLin.Dao.Users.UserStub)(results[0]));
        }
        
        public System.IAsyncResult BeginCreateUser(string logonName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateUser", new object[] {
                        logonName}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.UserStub EndCreateUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.UserStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/CopyUser", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.UserStub CopyUser(System.Guid id) {
            object[] results = this.Invoke("CopyUser", new object[] {
                        id});
            return ((TellaLin.Dao.Users.UserStub)(results[0]));
        }
        
        public System.IAsyncResult BeginCopyUser(System.Guid id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CopyUser", new object[] {
                        id}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.UserStub EndCopyUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.UserStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/UserExists", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UserExists(string logonName) {
            object[] results = this.Invoke("UserExists", new object[] {
                        logonName});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginUserExists(string logonName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UserExists", new object[] {
                        logonName}, callback, asyncState);
        }
        
        public bool EndUserExists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/SaveUser", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.UserStub SaveUser(TellaLin.Dao.Users.UserStub user) {
            object[] results = this.Invoke("SaveUser", new object[] {
                        user});
            return ((TellaLin.Dao.Users.UserStub)(results[0]));
        }
        
        public System.IAsyncResult BeginSaveUser(TellaLin.Dao.Users.UserStub user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SaveUser", new object[] {
                        user}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.UserStub EndSaveUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.UserStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/LoadUser", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.UserStub LoadUser(System.Guid userId) {
            object[] results = this.Invoke("LoadUser", new object[] {
                        userId});
            return ((TellaLin.Dao.Users.UserStub)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadUser(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadUser", new object[] {
                        userId}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.UserStub EndLoadUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.UserStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/EvaluateUserId", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid EvaluateUserId(string logonName) {
            object[] results = this.Invoke("EvaluateUserId", new object[] {
                        logonName});
            return ((System.Guid)(results[0]));
        }
        
        public System.IAsyncResult BeginEvaluateUserId(string logonName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EvaluateUserId", new object[] {
                        logonName}, callback, asyncState);
        }
        
        public System.Guid EndEvaluateUserId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/DeleteUser", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteUser([System.Xml.Serialization.XmlElementAttribute("deleteUser")] System.Guid deleteUser1, TellaLin.Dao.Users.DeleteMode deleteMode) {
            this.Invoke("DeleteUser", new object[] {
                        deleteUser1,
                        deleteMode});
        }
        
        public System.IAsyncResult BeginDeleteUser(System.Guid deleteUser1, TellaLin.Dao.Users.DeleteMode deleteMode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteUser", new object[] {
                        deleteUser1,
                        deleteMode}, callback, asyncState);
        }
        
        public void EndDeleteUser(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/SearchUsers", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.UserStub[] SearchUsers(TellaLin.Dao.Users.UserSearchStub searchCriteria) {
            object[] results = this.Invoke("SearchUsers", new object[] {
                        searchCriteria});
            return ((TellaLin.Dao.Users.UserStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginSearchUsers(TellaLin.Dao.Users.UserSearchStub searchCriteria, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchUsers", new object[] {
                        searchCriteria}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.UserStub[] EndSearchUsers(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.UserStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/SearchAuthorizedUsers", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.UserStub[] SearchAuthorizedUsers(TellaLin.Dao.Users.UserSearchStub searchCriteria) {
            object[] results = this.Invoke("SearchAuthorizedUsers", new object[] {
                        searchCriteria});
            return ((TellaLin.Dao.Users.UserStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginSearchAuthorizedUsers(TellaLin.Dao.Users.UserSearchStub searchCriteria, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchAuthorizedUsers", new object[] {
                        searchCriteria}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.UserStub[] EndSearchAuthorizedUsers(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.UserStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/GetAllAuthorizedUserLogons", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.UserLogonViewStub[] GetAllAuthorizedUserLogons() {
            object[] results = this.Invoke("GetAllAuthorizedUserLogons", new object[0]);
            return ((TellaLin.Dao.Users.UserLogonViewStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllAuthorizedUserLogons(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllAuthorizedUserLogons", new object[0], callback, asyncState);
        }
        
        public TellaLin.Dao.Users.UserLogonViewStub[] EndGetAllAuthorizedUserLogons(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.UserLogonViewStub[])(results[0]));
        }
    }
}
