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
    [System.Web.Services.WebServiceBindingAttribute(Name="WorkModelServiceSoap", Namespace="http://host.example")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TellaLin.Dao.Core.EntityStub))]
    public class WorkModelService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public TellaLin.Facade.TpAuthentication TpAuthenticationValue;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/GetWorkModel", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.WorkModelStub GetWorkModel(System.Guid userId, System.DateTime date) {
            object[] results = this.Invoke("GetWorkModel", new object[] {
                        userId,
                        date});
            return ((TellaLin.Dao.Users.WorkModelStub)(results[0]));
        }
        
        public System.IAsyncResult BeginGetWorkModel(System.Guid userId, System.DateTime date, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetWorkModel", new object[] {
                        userId,
                        date}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.WorkModelStub EndGetWorkModel(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.WorkModelStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/GetWorkDayModels", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.WorkdayStub[] GetWorkDayModels(System.Guid userId, System.DateTime startDate, System.DateTime endDate) {
            object[] results = this.Invoke("GetWorkDayModels", new object[] {
                        userId,
                        startDate,
                        endDate});
            return ((TellaLin.Dao.Users.WorkdayStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetWorkDayModels(System.Guid userId, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetWorkDayModels", new object[] {
                        userId,
                        startDate,
                        endDate}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.WorkdayStub[] EndGetWorkDayModels(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.WorkdayStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/GetWorkDayModel", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.WorkdayStub GetWorkDayModel(System.Guid userId, System.DateTime date) {
            object[] results = this.Invoke("GetWorkDayModel", new object[] {
                        userId,
                        date});
            return ((TellaLin.Dao.Users.WorkdayStub)(results[0]));
        }
        
        public System.IAsyncResult BeginGetWorkDayModel(System.Guid userId, System.DateTime date, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetWorkDayModel", new object[] {
                        userId,
                        date}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.WorkdayStub EndGetWorkDayModel(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.WorkdayStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/SaveWorkModel", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.WorkModelStub SaveWorkModel(TellaLin.Dao.Users.WorkModelStub workmodel) {
            object[] results = this.Invoke("SaveWorkModel", new object[] {
                        workmodel});
            return ((TellaLin.Dao.Users.WorkModelStub)(results[0]));
        }
        
        public System.IAsyncResult BeginSaveWorkModel(TellaLin.Dao.Users.WorkModelStub workmodel, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SaveWorkModel", new object[] {
                        workmodel}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.WorkModelStub EndSaveWorkModel(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.WorkModelStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/LoadWorkModel", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Users.WorkModelStub LoadWorkModel(System.Guid workModelId) {
            object[] results = this.Invoke("LoadWorkModel", new object[] {
                        workModelId});
            return ((TellaLin.Dao.Users.WorkModelStub)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadWorkModel(System.Guid workModelId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadWorkModel", new object[] {
                        workModelId}, callback, asyncState);
        }
        
        public TellaLin.Dao.Users.WorkModelStub EndLoadWorkModel(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Users.WorkModelStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.example/DeleteWorkModel", RequestNamespace="http://host.example", ResponseNamespace="http://host.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteWorkModel(System.Guid workModelId) {
            this.Invoke("DeleteWorkModel", new object[] {
                        workModelId});
        }
        
        public System.IAsyncResult BeginDeleteWorkModel(System.Guid workModelId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteWorkModel", new object[] {
                        workModelId}, callback, asyncState);
        }
        
        public void EndDeleteWorkModel(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
}
