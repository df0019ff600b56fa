/*
 * Routes every project operation to either the local Service or a remote proxy obtained for the
 * connection, by switching on the connection's type. Any type other than Local or WebService
 * throws ArgumentOutOfRangeException. Remote calls never receive the connection, and project and
 * search arguments go over as stub clones. List results are wrapped in a ListAdapter and copied
 * into a new List, so callers see the same return types on both paths.
 */
namespace TellaLin.WebServicesClient
{
    using System; 
    using System.Collections.Generic;
    using PrilaVia.Data.Util;
    using PrilaVia.Utils;
    using TellaLin.Dao;
    using TellaLin.Dao.Projects;
    using TellaLin.Interfaces.Core;
    using TellaLin.Interfaces.ProjectService;
    using TellaLin.WebServicesClient.Generic;

    public class ProjectServiceSwitch : RemoteServiceBase<ProjectService, IProjectService>, IProjectService, ITellaLinService
    {
        public ProjectServiceSwitch(IProjectService impl) : base(impl)
        {
            
        }


        #region IProjectService Members

        /// <summary>
        /// The remote CreateProject takes no arguments; the connection only selects which proxy to
        /// call.
        /// </summary>
        public IProject CreateProject(ITellaLinConnection connection)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.CreateProject(connection);
                case ConnectionType.WebService:
                    return WebService(connection).CreateProject();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public List<IProject> SearchActiveProjects(ITellaLinConnection connection, IProjectSearch searchCriteria)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.SearchActiveProjects(connection, searchCriteria);
                case ConnectionType.WebService:
                    // The criteria are cloned into a ProjectSearchStub. The remote result is
                    // wrapped in a ListAdapter<IProject> and then copied into a new
                    // List<IProject>, the same type the local call returns.
                    return new List<IProject>(new ListAdapter<IProject>(WebService(connection).SearchActiveProjects(ObjectHelper.Clone<ProjectSearchStub, IProjectSearch>(searchCriteria))));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public List<IProject> SearchProjects(ITellaLinConnection connection, IProjectSearch projectSearch)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.SearchProjects(connection, projectSearch);
                case ConnectionType.WebService:
                    // Same conversion chain as SearchActiveProjects; only the remote search that
                    // runs differs.
                    return new List<IProject>(new ListAdapter<IProject>(WebService(connection).SearchProjects(ObjectHelper.Clone<ProjectSearchStub, IProjectSearch>(projectSearch))));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public List<ILastUsedProject> SearchProjectsLastUsedByUser(ITellaLinConnection connection, Guid userId, Int32 backDateDays)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.SearchProjectsLastUsedByUser(connection, userId, backDateDays);
                case ConnectionType.WebService:
                    // userId and backDateDays are sent unchanged, since both are simple values and
                    // need no stub.
                    return new List<ILastUsedProject>(new ListAdapter<ILastUsedProject>(WebService(connection).SearchProjectsLastUsedByUser(userId, backDateDays)));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        public IProject SaveProject(ITellaLinConnection connection, IProject project)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.SaveProject(connection, project);
                case ConnectionType.WebService:
                    // The project is sent as a ProjectStub clone. On the remote path, anything the
                    // service changes reaches the caller only through the returned project, never
                    // through the object passed in.
                    return WebService(connection).SaveProject(ObjectHelper.Clone<ProjectStub, IProject>(project));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public IProject LoadProject(ITellaLinConnection connection, Guid projectId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.LoadProject(connection, projectId);
                case ConnectionType.WebService:
                    return WebService(connection).LoadProject(projectId);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public ILastUsedProject GetLastProjectUsedByUser(ITellaLinConnection connection, Guid userId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.GetLastProjectUsedByUser(connection, userId);
                case ConnectionType.WebService:
                    return WebService(connection).GetLastProjectUsedByUser(userId);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void DeleteProject(ITellaLinConnection connection, Guid projectId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    Service.DeleteProject(connection, projectId);
                    // Void operations break out of the switch instead of returning; the default
                    // branch still throws for an unknown connection type.
                    break;
                case ConnectionType.WebService:
                    WebService(connection).DeleteProject(projectId);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public String GetProjectName(ITellaLinConnection connection, Guid projectId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.GetProjectName(connection, projectId);
                case ConnectionType.WebService:
                    return WebService(connection).GetProjectName(projectId);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public Guid CopyProject(ITellaLinConnection connection, Guid projectId, String copiedProjectName)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.CopyProject(connection, projectId, copiedProjectName);
                case ConnectionType.WebService:
                    // The new name goes to the remote call as given; the Guid returned comes from
                    // whichever path ran.
                    return WebService(connection).CopyProject(projectId, copiedProjectName);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        #endregion

        /// <summary>
        /// Routed the same way as the interface methods above; the remote call takes no arguments.
        /// </summary>
        public Guid GetDefaultProjectId(ITellaLinConnection connection)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.GetDefaultProjectId(connection);
                case ConnectionType.WebService:
                    return WebService(connection).GetDefaultProjectId();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
