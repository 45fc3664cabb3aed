using System;
using System.ComponentModel;
using System.IO;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// The base of all report objects: a name, a parent, child objects and the report file serialization.
    /// </summary>
    [ToolboxItem(false)]
    public abstract partial class Base : Component, IFRSerializable, IParent
    {
        private string name = "";
        private Base parent;
        private Report report;

        /// <summary>
        /// Gets or sets the object name. In the designer, a name that another object of the report or its dictionary holds is refused.
        /// </summary>
        [MergableProperty(false)]
        public virtual string Name
        {
            get { return name; }
            set
            {
                if (!String.IsNullOrEmpty(value) && value != name && Parent != null && IsDesigning)
                {
                    // only an object of the report's pages is refused; the engine's copies are not among them.
                    // A name of the dictionary is refused too: the report file resolves references by name
                    ObjectCollection all = Report.AllObjects;
                    if (all.Contains(this))
                        foreach (Base obj in all)
                            if (obj != this && obj.Name == value || obj == this && Report.Dictionary.FindByName(value) != null)
                                throw new System.Data.DuplicateNameException(String.Format(Res.Get("Messages,Validator,DuplicateName"), value));
                }
                name = value ?? "";
            }
        }

        /// <summary>
        /// Gets or sets the prefix of the names that <see cref="CreateUniqueName"/> makes.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string BaseName { get; set; }

        /// <summary>
        /// Gets the class name of the object.
        /// </summary>
        [Browsable(false)]
        public string ClassName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Gets or sets the parent object. Setting it moves the object to the new parent.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Base Parent
        {
            get { return parent; }
            set
            {
                if (value == parent)
                    return;
                if (parent != null)
                    parent.RemoveChild(this);
                if (value != null)
                    value.AddChild(this);
                SetParent(value);
            }
        }

        /// <summary>
        /// Gets the report the object belongs to.
        /// </summary>
        [Browsable(false)]
        public Report Report
        {
            get
            {
                if (this is Report)
                    return (Report)this;
                if (report != null)
                    return report;
                return parent == null ? null : parent.Report;
            }
        }

        /// <summary>
        /// Gets the page the object belongs to.
        /// </summary>
        [Browsable(false)]
        public PageBase Page
        {
            get
            {
                Base obj = this;
                while (obj != null && !(obj is PageBase))
                    obj = obj.parent;
                return (PageBase)obj;
            }
        }

        /// <summary>
        /// Gets the direct child objects.
        /// </summary>
        [Browsable(false)]
        public ObjectCollection ChildObjects
        {
            get
            {
                ObjectCollection result = new ObjectCollection();
                GetChildObjects(result);
                return result;
            }
        }

        /// <summary>
        /// Gets all child objects, the children of children too.
        /// </summary>
        [Browsable(false)]
        public ObjectCollection AllObjects
        {
            get
            {
                ObjectCollection result = new ObjectCollection();
                EnumObjects(this, result);
                return result;
            }
        }

        /// <summary>
        /// Gets what the object's kind allows.
        /// </summary>
        [Browsable(false)]
        public Flags Flags { get; protected set; }

        /// <summary>
        /// Gets or sets what the designer's user may not do with the object.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.FlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Restrictions Restrictions { get; set; }

        /// <summary>
        /// Gets whether the object comes from an inherited base report.
        /// </summary>
        [Browsable(false)]
        public bool IsAncestor { get; internal set; }

        /// <summary>
        /// Gets or sets the object this one was made from (a prepared page's template page).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Base OriginalComponent { get; set; }

        /// <summary>
        /// Gets or sets the position of the object among its parent's children.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ZOrder
        {
            get { return parent == null ? 0 : parent.GetChildOrder(this); }
            set
            {
                if (parent != null)
                    parent.SetChildOrder(this, value);
            }
        }

        private static void EnumObjects(Base obj, ObjectCollection list)
        {
            foreach (Base c in obj.ChildObjects)
            {
                list.Add(c);
                EnumObjects(c, list);
            }
        }

        /// <summary>
        /// Sets the name without checking it.
        /// </summary>
        public void SetName(string value)
        {
            name = value;
        }

        /// <summary>
        /// Sets the parent field only, without moving the object between collections.
        /// </summary>
        public void SetParent(Base value)
        {
            parent = value;
        }

        /// <summary>
        /// Sets the report of an object that has no parent yet.
        /// </summary>
        public void SetReport(Report value)
        {
            report = value;
        }

        /// <summary>
        /// Determines whether the object's kind has the flag.
        /// </summary>
        public bool HasFlag(Flags flag)
        {
            return (Flags & flag) != 0;
        }

        /// <summary>
        /// Determines whether the object has the restriction.
        /// </summary>
        public bool HasRestriction(Restrictions restriction)
        {
            return (Restrictions & restriction) != 0;
        }

        /// <summary>
        /// Adds the object's direct children to the list.
        /// </summary>
        public virtual void GetChildObjects(ObjectCollection list)
        {
        }

        /// <summary>
        /// Determines whether the object can hold the child.
        /// </summary>
        public virtual bool CanContain(Base child)
        {
            return false;
        }

        /// <summary>
        /// Adds a child object.
        /// </summary>
        public virtual void AddChild(Base child)
        {
        }

        /// <summary>
        /// Removes a child object.
        /// </summary>
        public virtual void RemoveChild(Base child)
        {
        }

        /// <summary>
        /// Returns the position of a child among the children.
        /// </summary>
        public virtual int GetChildOrder(Base child)
        {
            return 0;
        }

        /// <summary>
        /// Moves a child to the given position among the children.
        /// </summary>
        public virtual void SetChildOrder(Base child, int order)
        {
        }

        /// <summary>
        /// Finds an object with the given name among the object and all its children.
        /// </summary>
        public virtual Base FindObject(string name)
        {
            if (Name == name)
                return this;
            foreach (Base c in AllObjects)
            {
                if (c.Name == name)
                    return c;
            }
            return null;
        }

        /// <summary>
        /// Gives the object a name of its <see cref="BaseName"/> and a number not used in the report.
        /// </summary>
        public void CreateUniqueName()
        {
            Report r = Report;
            string prefix = String.IsNullOrEmpty(BaseName) ? ClassName : BaseName;
            int i = 1;
            while (r != null && r.FindObject(prefix + i.ToString()) != null)
                i++;
            Name = prefix + i.ToString();
        }

        /// <summary>
        /// Called by the designer before it inserts a new object; sets up what a new object of the kind needs.
        /// </summary>
        public virtual void OnBeforeInsert(int flags)
        {
        }

        /// <summary>
        /// Removes the object from its parent and disposes it.
        /// </summary>
        public void Delete()
        {
            Parent = null;
            Dispose();
        }

        /// <summary>
        /// Removes all child objects.
        /// </summary>
        public virtual void Clear()
        {
            foreach (Base c in ChildObjects)
                c.Delete();
        }

        /// <summary>
        /// Copies the properties of another object of the same kind.
        /// </summary>
        public virtual void Assign(Base source)
        {
            CopyFrom(source, false);
        }

        /// <summary>
        /// Copies the properties and child objects of another object of the same kind.
        /// </summary>
        public void AssignAll(Base source)
        {
            Clear();
            CopyFrom(source, true);
        }

        /// <summary>
        /// Returns a copy of the object with its child objects.
        /// </summary>
        public Base Clone()
        {
            Base result = (Base)Activator.CreateInstance(GetType());
            result.SetReport(Report);
            result.AssignAll(this);
            return result;
        }

        private void CopyFrom(Base source, bool children)
        {
            string saveName = Name;
            using (FRWriter writer = new FRWriter())
            {
                Flags saveFlags = source.Flags;
                if (!children)
                    source.Flags &= ~Flags.CanWriteChildren;
                writer.Write(source, null);
                source.Flags = saveFlags;
                using (MemoryStream stream = new MemoryStream())
                {
                    writer.Save(stream);
                    stream.Position = 0;
                    using (FRReader reader = new FRReader(Report))
                    {
                        reader.Load(stream);
                        reader.Read(this);
                        reader.Resolve();
                    }
                }
            }
            if (!children)
                Name = saveName;
        }

        /// <summary>
        /// Writes the object's properties that differ from those of a fresh object.
        /// </summary>
        public virtual void Serialize(FRWriter writer)
        {
            writer.ItemName = ClassName;
            writer.WriteProperties(this);
        }

        /// <summary>
        /// Reads the object's properties and its child objects.
        /// </summary>
        public virtual void Deserialize(FRReader reader)
        {
            reader.ReadProperties(this);
            while (reader.NextItem())
                DeserializeSubItem(reader);
        }

        /// <summary>
        /// Reads one child item: by default, a child object of the type the item names.
        /// </summary>
        protected virtual void DeserializeSubItem(FRReader reader)
        {
            Base child = reader.Read() as Base;
            if (child != null && CanContain(child))
                child.Parent = this;
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        protected Base()
        {
            Flags = Flags.CanMove | Flags.CanResize | Flags.CanDelete | Flags.CanEdit | Flags.CanChangeOrder |
                Flags.CanChangeParent | Flags.CanCopy | Flags.CanDraw | Flags.CanWriteChildren | Flags.CanWriteBounds |
                Flags.CanShowChildrenInReportTree;
        }
    }
}
