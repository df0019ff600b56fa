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
    [System.Web.Services.WebServiceBindingAttribute(Name="ProjectServiceSoap", Namespace="http://host.tellalin.de")]
    public class ProjectService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public TellaLin.Facade.TpAuthentication TpAuthenticationValue;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/CreateProject", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Projects.ProjectStub CreateProject() {
            object[] results = this.Invoke("CreateProject", new object[0]);
            return ((TellaLin.Dao.Projects.ProjectStub)(results[0]));
        }
        
        public System.IAsyncResult BeginCreateProject(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateProject", new object[0], callback, asyncState);
        }
        
        public TellaLin.Dao.Projects.ProjectStub EndCreateProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Projects.ProjectStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SearchActiveProjects", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        public TellaLin.Dao.Projects.ProjectStub[] SearchActiveProjects(TellaLin.Dao.Projects.ProjectSearchStub searchCriteria) {
            object[] results = this.Invoke("SearchActiveProjects", new object[] {
                        searchCriteria});
            return ((TellaLin.Dao.Projects.ProjectStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginSearchActiveProjects(TellaLin.Dao.Projects.ProjectSearchStub searchCriteria, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchActiveProjects", new object[] {
                        searchCriteria}, callback, asyncState);
        }
        
        public TellaLin.Dao.Projects.ProjectStub[] EndSearchActiveProjects(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Projects.ProjectStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SearchProjects", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        public TellaLin.Dao.Projects.ProjectStub[] SearchProjects(TellaLin.Dao.Projects.ProjectSearchStub searchCriteria) {
            object[] results = this.Invoke("SearchProjects", new object[] {
                        searchCriteria});
            return ((TellaLin.Dao.Projects.ProjectStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginSearchProjects(TellaLin.Dao.Projects.ProjectSearchStub searchCriteria, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchProjects", new object[] {
                        searchCriteria}, callback, asyncState);
        }
        
        public TellaLin.Dao.Projects.ProjectStub[] EndSearchProjects(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Projects.ProjectStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SearchProjectsLastUsedByUser", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        public TellaLin.Dao.Projects.LastUsedProjectStub[] SearchProjectsLastUsedByUser(System.Guid userId, int backDateDays) {
            object[] results = this.Invoke("SearchProjectsLastUsedByUser", new object[] {
                        userId,
                        backDateDays});
            return ((TellaLin.Dao.Projects.LastUsedProjectStub[])(results[0]));
        }
        
        public System.IAsyncResult BeginSearchProjectsLastUsedByUser(System.Guid userId, int backDateDays, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchProjectsLastUsedByUser", new object[] {
                        userId,
                        backDateDays}, callback, asyncState);
        }
        
        public TellaLin.Dao.Projects.LastUsedProjectStub[] EndSearchProjectsLastUsedByUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Projects.LastUsedProjectStub[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/SaveProject", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Projects.ProjectStub SaveProject(TellaLin.Dao.Projects.ProjectStub project) {
            object[] results = this.Invoke("SaveProject", new object[] {
                        project});
            return ((TellaLin.Dao.Projects.ProjectStub)(results[0]));
        }
        
        public System.IAsyncResult BeginSaveProject(TellaLin.Dao.Projects.ProjectStub project, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SaveProject", new object[] {
                        project}, callback, asyncState);
        }
        
        public TellaLin.Dao.Projects.ProjectStub EndSaveProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Projects.ProjectStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/LoadProject", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TellaLin.Dao.Projects.ProjectStub LoadProject(System.Guid projectId) {
            object[] results = this.Invoke("LoadProject", new object[] {
                        projectId});
            return ((TellaLin.Dao.Projects.ProjectStub)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadProject(System.Guid projectId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadProject", new object[] {
                        projectId}, callback, asyncState);
        }
        
        public TellaLin.Dao.Projects.ProjectStub EndLoadProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Projects.ProjectStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/GetLastProjectUsedByUser", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        public TellaLin.Dao.Projects.LastUsedProjectStub GetLastProjectUsedByUser(System.Guid userId) {
            object[] results = this.Invoke("GetLastProjectUsedByUser", new object[] {
                        userId});
            return ((TellaLin.Dao.Projects.LastUsedProjectStub)(results[0]));
        }
        
        public System.IAsyncResult BeginGetLastProjectUsedByUser(System.Guid userId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLastProjectUsedByUser", new object[] {
                        userId}, callback, asyncState);
        }
        
        public TellaLin.Dao.Projects.LastUsedProjectStub EndGetLastProjectUsedByUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TellaLin.Dao.Projects.LastUsedProjectStub)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/DeleteProject", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteProject(System.Guid projectId) {
            this.Invoke("DeleteProject", new object[] {
                        projectId});
        }
        
        public System.IAsyncResult BeginDeleteProject(System.Guid projectId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteProject", new object[] {
                        projectId}, callback, asyncState);
        }
        
        public void EndDeleteProject(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/GetProjectName", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        public string GetProjectName(System.Guid projectId) {
            object[] results = this.Invoke("GetProjectName", new object[] {
                        projectId});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetProjectName(System.Guid projectId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProjectName", new object[] {
                        projectId}, callback, asyncState);
        }
        
        public string EndGetProjectName(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/CopyProject", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        public System.Guid CopyProject(System.Guid projectId, string copiedProjectName) {
            object[] results = this.Invoke("CopyProject", new object[] {
                        projectId,
                        copiedProjectName});
            return ((System.Guid)(results[0]));
        }
        
        public System.IAsyncResult BeginCopyProject(System.Guid projectId, string copiedProjectName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CopyProject", new object[] {
                        projectId,
                        copiedProjectName}, callback, asyncState);
        }
        
        public System.Guid EndCopyProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("TpAuthenticationValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://host.tellalin.de/GetDefaultProjectId", RequestNamespace="http://host.tellalin.de", ResponseNamespace="http://host.tellalin.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid GetDefaultProjectId() {
            object[] results = this.Invoke("GetDefaultProjectId", new object[0]);
            return ((System.Guid)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDefaultProjectId(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDefaultProjectId", new object[0], callback, asyncState);
        }
        
        public System.Guid EndGetDefaultProjectId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid)(results[0]));
        }
    }
}
