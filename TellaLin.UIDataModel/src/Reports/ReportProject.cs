/*
 * Wraps an existing IProject for reporting and forwards every interface member to it, so reads and
 * writes go straight to the wrapped project and no state is kept here. Because the setters write
 * through, changing a ReportProject changes the project it wraps.
 */
using System;
using System.Collections.Generic;
using TellaLin.Dao.Projects;

namespace TellaLin.UIDataModel.Reports
{
    public class ReportProject : IProject
    {
        #region members

        /// <summary>
        /// The single source for every member; it is readonly, so one ReportProject always wraps
        /// the same project.
        /// </summary>
        private readonly IProject project;

        #endregion

        /// <summary>
        /// Keeps the given project by reference; a null argument is not checked here and would make
        /// the first member access fail with NullReferenceException.
        /// </summary>
        public ReportProject(IProject coveredProject)
        {
            project = coveredProject;
        }

        #region IProject interface members

        /// <summary>
        /// Identity and audit members are forwarded as well, so setting Id here changes the wrapped
        /// project's Id.
        /// </summary>
        public Guid Id
        {
            get { return project.Id; }
            set { project.Id = value; }
        }

        public bool IsNew
        {
            get { return project.IsNew; }
            set { project.IsNew = value; }
        }

        public Guid CreatedBy
        {
            get { return project.CreatedBy; }
            set { project.CreatedBy = value; }
        }

        public DateTime Created
        {
            get { return project.Created; }
            set { project.Created = value; }
        }

        public Guid LastUpdateBy
        {
            get { return project.LastUpdateBy; }
            set { project.LastUpdateBy = value; }
        }

        public DateTime LastUpdate
        {
            get { return project.LastUpdate; }
            set { project.LastUpdate = value; }
        }

        public Guid ProjectId
        {
            get { return project.ProjectId;}
            set { project.ProjectId = value;}
        }

        public string Currency
        {
            get { return project.Currency;}
            set { project.Currency = value;}
        }

        public double PricePerHour
        {
            get { return project.PricePerHour;}
            set { project.PricePerHour = value;}
        }

        public double Vat
        {
            get { return project.Vat;}
            set { project.Vat = value;}
        }

        public long TextColor
        {
            get { return project.TextColor;}
            set { project.TextColor = value; }
        }

        public long BackgroundColor
        {
            get { return project.BackgroundColor;}
            set { project.BackgroundColor = value;}
        }

        public string ProjectName
        {
            get { return project.ProjectName; }
            set { project.ProjectName = value; }
        }

        public string ProjectDescription
        {
            get { return project.ProjectDescription; }
            set { project.ProjectDescription = value; }
        }

        public bool IsProjectDeleted
        {
            get { return project.IsProjectDeleted; }
            set { project.IsProjectDeleted = value; }
        }

        /// <summary>
        /// Exposes only a getter, so this wrapper cannot change whether the project is time
        /// limited; it only reports the wrapped value.
        /// </summary>
        public bool IsProjectTimeLimited
        {
            get { return project.IsProjectTimeLimited; }
        }

        public DateTime StartDate
        {
            get { return project.StartDate; }
            set { project.StartDate = value; }
        }

        public DateTime EndDate
        {
            get { return project.EndDate; }
            set { project.EndDate = value; }
        }

        /// <summary>
        /// Returns the wrapped project's own list, so adding or removing tasks through it changes
        /// the wrapped project too.
        /// </summary>
        public List<ITask> TaskList
        {
            get { return project.TaskList; }
            set { project.TaskList = value; }
        }
        #endregion
    }
}
