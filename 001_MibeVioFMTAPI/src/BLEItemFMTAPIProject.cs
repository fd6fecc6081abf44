/*
 * Represents one FMT project as a registered BLE collection whose items are the project's works,
 * keyed by product name and project name. GetInstance finds or creates and registers the item from
 * a ProjectDescr, keeping the numeric ids of product, family and format. Product, Family and
 * Format resolve those ids against the container's collections on every access.
 * InitializeCollection enumerates the works from FMT. Remove, Update and AddWork each open an
 * ADMIN connection, re-resolve the FMT project descriptor by product and project name, act on it
 * and then update the cached state. Update moves the project between families before the stored
 * family id changes.
 */
using System;
using System.Runtime.InteropServices;
using MibeVio.Types;
using CFFMTMODLib;

namespace MibeVio.FMTAPI
{
    /// <summary>
    /// BLE item that represents the FMT API project.
    /// </summary>
    public class BLEItemFMTAPIProject : BLEItemCollection, IBLEItem
    {
        public const string ActionFMTAPIDeleteProject = "FMTAPIDeleteProject";
        public const string ActionFMTAPIUpdateProject = "FMTAPIUpdateProject";
        public const string ActionFMTAPIAddWork = "FMTAPIAddWork";

        private int id;
        private BLEItemPropertyString description;
        private int productId;
        private int familyId;
        private int formatId;
        private BLEItemPropertyLong type;

        /// <summary>
        /// Raised by Update after the cached fields have changed.
        /// </summary>
        public event StateChangedHandler StateChanged;

        /// <summary>
        /// E.g. product "P" and project "Q" give the type's full name followed by ".P.Q".
        /// </summary>
        public static BLEItemKey GetKey(string product_name, string project_name)
        {
            return new BLEItemKey(typeof(BLEItemFMTAPIProject).FullName + "." + product_name + "." + project_name);
        }

        public static BLEItemFMTAPIProject GetInstance(ProjectDescr project)
        {
            BLEFMTAPI container = BLEFMTAPI.GetInstance();
            // The product name comes from the cached products collection, so the project's product
            // must already be loaded there for the key to be built.
            BLEItemKey key = GetKey((string)(container.Products.GetProduct(project.ProductID)).Name, project.Name);
            BLEItemFMTAPIProject item = (BLEItemFMTAPIProject)container.GetItem(key);
            if (item == null)
            {
                item = new BLEItemFMTAPIProject(key, project);
                container.Register(item);
            }
            return item;
        }

        private BLEItemFMTAPIProject(BLEItemKey key, ProjectDescr project): base(key)
        {
            this.id = project.ID;
            this.productId = project.ProductID;
            this.familyId = project.FamilyID;
            this.formatId = project.FormatID;
            this.Name = new BLEItemPropertyString(project.Name);
            this.description = new BLEItemPropertyString(project.Comment);
            this.type = new BLEItemPropertyLong((long)project.Type);
        }

        public BLEItemFMTAPIProduct Product
        {
            get
            {
                // Resolved on each access rather than cached, so a reloaded products collection is
                // picked up; null when the id is unknown.
                return BLEFMTAPI.GetInstance().Products.GetProduct(productId);
            }
        }

        /// <summary>
        /// Initialize the collection of works
        /// </summary>
        protected override bool InitializeCollection()
        {
            BLEFMTAPI container = BLEFMTAPI.GetInstance();

            // Get FMT connector
            CFFmtRun IFmtRun = new CFFmtRunClass();
            int hFmtConnection = IFmtRun.FMTConnect("ADMIN");

            // Enumerate the works of the project
            WorkDescr workDescr = new WorkDescrClass();
            // Each work found becomes a BLE item through BLEItemFMTAPIWork.GetInstance, with this
            // project as parent. The loop reuses workDescr and stops when FMTListGetNext returns
            // anything but 1.
            int hFmtRC = IFmtRun.FMTListGetFirstWork(hFmtConnection, id, workDescr);
            if (hFmtRC > 0)
            {
                do
                {
                    BLEItemFMTAPIWork work = BLEItemFMTAPIWork.GetInstance(
                        this, 
                        workDescr.Name, 
                        workDescr.Comment, 
                        workDescr.ExeName,
                        workDescr.WorkType, 
                        workDescr.Projects, 
                        true);
                    this.AddItem(work);
                } while (1 == IFmtRun.FMTListGetNext(hFmtRC, workDescr));
            }
            IFmtRun.FMTListClose(hFmtRC);
            IFmtRun.FMTDisconnect(hFmtConnection);

            return true;
        }

        public int Id
        {
            get
            {
                return id;
            }
        }

        public BLEItemPropertyString Description
        {
            get
            {
                return description;
            }
        }

        public BLEItemFMTAPIFamily Family
        {
            get
            {
                // Family and Format look up the stored ids live, so after Update they return the
                // new family and format.
                return BLEFMTAPI.GetInstance().Families.GetFamily(familyId);
            }
        }

        public BLEItemFMTAPIFormat Format
        {
            get
            {
                return BLEFMTAPI.GetInstance().Formats.GetFormat(formatId);
            }
        }

        public BLEItemPropertyLong Type
        {
            get
            {
                return type;
            }
            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// Remove the project
        /// </summary>
        [BLEAction(BLEItemFMTAPIProject.ActionFMTAPIDeleteProject), UMAPIPermissionAttribute(612)]
        public void Remove()
        {
            // Get FMT connector
            CFFmtRunClass iFmtRun = new CFFmtRunClass();
            int hFmtConnect = iFmtRun.FMTConnect("ADMIN");

            // Get product descri
            ProductDescr productDescr = new ProductDescrClass();
            // The FMT project descriptor is found by name rather than by the cached id: first the
            // product name, then the project name within that product.
            iFmtRun.FMTGetProductDescr(hFmtConnect, (string)(this.Product.Name), productDescr);

            // Get project descr
            ProjectDescr projectDescr = new ProjectDescrClass();
            iFmtRun.FMTGetProjectDescrEx(hFmtConnect, productDescr, (string)this.Name, projectDescr);
            iFmtRun.FMTDelProject(hFmtConnect, projectDescr);

            iFmtRun.FMTDisconnect(hFmtConnect);
            // Drops the BLE item only after FMT has deleted the project and the connection is
            // closed.
            this.Delete();
        }

        /// <summary>
        /// Shared by Update and AddWork. It resolves the current FMT descriptor through the product
        /// and project names on the caller's open connection, which the caller closes.
        /// </summary>
        private ProjectDescr GetProject(CFFmtRun IFmtRun, int hFmtConnect)
        {
            ProductDescr productDescr = new ProductDescrClass();
            IFmtRun.FMTGetProductDescr(hFmtConnect, (string)(this.Product.Name), productDescr);

            ProjectDescr projectDescr = new ProjectDescrClass();
            IFmtRun.FMTGetProjectDescrEx(hFmtConnect, productDescr, (string)this.Name, projectDescr);

            return projectDescr;
        }

        /// <summary>
        /// Update the project.
        /// </summary>
        [BLEAction(BLEItemFMTAPIProject.ActionFMTAPIUpdateProject), UMAPIPermissionAttribute(612)]
        public void Update(string description, int familyId, int formatId, long projectType)
        {
            CFFmtRun IFmtRun = new CFFmtRunClass();
            int hFmtConnect = IFmtRun.FMTConnect("ADMIN");

            // Get project
            ProjectDescr projectDescr = GetProject(IFmtRun, hFmtConnect);

            // The move has to use the old family id, which is why it happens before this.familyId
            // is overwritten below.
            int currentFamilyId = this.familyId;

            if (currentFamilyId != familyId)
            {
                BLEFMTAPI.GetInstance().Families.MoveProject(this, currentFamilyId, familyId);
            }
            
            projectDescr.Comment = description;
            projectDescr.FamilyID = familyId;
            projectDescr.FormatID = formatId;
            // Convert.ToInt32 throws OverflowException for a projectType outside the int range,
            // and this happens before FMTUpdateProject is called.
            projectDescr.Type = Convert.ToInt32(projectType);

            IFmtRun.FMTUpdateProject(hFmtConnect, projectDescr);

            IFmtRun.FMTDisconnect(hFmtConnect);

            // The cached fields change only after FMTUpdateProject returns without an exception.
            this.description.Text = description;
            this.familyId = familyId;
            this.formatId = formatId;
            this.type.Value = projectType;

            if (StateChanged != null)
                StateChanged(this);

            // this.Family now resolves the new familyId, so the updated project is handed to its
            // new family.
            this.Family.UpdateProject(this);
        }

        /// <summary>
        /// Create a new work and return its BLE item.
        /// </summary>
        [BLEAction(BLEItemFMTAPIProject.ActionFMTAPIAddWork), UMAPIPermissionAttribute(612)]
        public BLEItemFMTAPIWork AddWork(string name, string description, string exeName, int workType)
        {
            BLEItemFMTAPIWork item = null;
            BLEFMTAPI container = BLEFMTAPI.GetInstance();

            CFFmtRun IFmtRun = new CFFmtRunClass();
            int hFmtConnect = IFmtRun.FMTConnect("ADMIN");

            // Verify if work name is already taken
            try
            {
                ProductDescr productDescr = new ProductDescrClass();
                IFmtRun.FMTGetProductDescr(hFmtConnect, (string)(this.Product.Name), productDescr);

                ProjectDescr projectDescr = new ProjectDescrClass();
                IFmtRun.FMTGetProjectDescrEx(hFmtConnect, productDescr, (string)this.Name, projectDescr);

                // if no exception is thrown the work name is already taken 
                WorkDescr workDescr = new WorkDescrClass();
                // The product and project lookups also run inside the try, so a COMException from
                // any of the three lookups sends control to the add path.
                IFmtRun.FMTGetWorkDescrEx(hFmtConnect, projectDescr, name, workDescr);
                IFmtRun.FMTDisconnect(hFmtConnect);
                throw new BLEFMTAPIException("WorkAlreadyExists");
            }
            catch (COMException e)
            {
                // The new work gets the container's default origin. GetProject re-reads the
                // project descriptor because the one from the try block is out of scope here.
                WorkDescr work = new WorkDescrClass();
                work.Name = name;
                work.Comment = description;
                work.ExeName = exeName;
                work.OriginID = BLEFMTAPI.GetInstance().DefaultOrigin;
                work.WorkType = workType;

                ProjectDescr iProject = GetProject(IFmtRun, hFmtConnect);
                IFmtRun.FMTAddWork(hFmtConnect, iProject, work);
                // The BLE item is built from the submitted descriptor, passing 0 where
                // InitializeCollection passes workDescr.Projects. It is added to the project's
                // format only when the project has one.
                item = BLEItemFMTAPIWork.GetInstance(this, work.Name, work.Comment, work.ExeName, work.WorkType, 0, true);
                BLEItemFMTAPIFormat format = this.Format;
                if (format != null)
                    format.AddWork(item);
                this.AddItem(item);
            }
            IFmtRun.FMTDisconnect(hFmtConnect);

            // item is assigned on the only path that reaches this return.
            return item;
        }

        #region IBLEItem method

        /// <summary>
        /// Forwards the interface's Deleted event and Delete to the inherited members.
        /// </summary>
        event DeletedHandler IBLEItem.Deleted
        {
            add { this.Deleted += value; }
            remove { this.Deleted -= value; }
        }

        void IBLEItem.Delete()
        {
            this.Delete();
        }
        #endregion
    }
}
