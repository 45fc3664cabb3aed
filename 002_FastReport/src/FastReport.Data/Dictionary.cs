using System;
using System.ComponentModel;
using System.IO;
using FastReport.Utils;

namespace FastReport.Data
{
    /// <summary>
    /// The data dictionary of a report: connections, data sources, relations, parameters, totals and system variables.
    /// </summary>
    public partial class Dictionary : Base
    {
        /// <summary>
        /// Gets the data connections.
        /// </summary>
        [Browsable(false)]
        public ConnectionCollection Connections { get; private set; }

        /// <summary>
        /// Gets the data sources that don't belong to a connection.
        /// </summary>
        [Browsable(false)]
        public DataSourceCollection DataSources { get; private set; }

        /// <summary>
        /// Gets the relations.
        /// </summary>
        [Browsable(false)]
        public RelationCollection Relations { get; private set; }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        [Browsable(false)]
        public ParameterCollection Parameters { get; private set; }

        /// <summary>
        /// Gets the totals.
        /// </summary>
        [Browsable(false)]
        public TotalCollection Totals { get; private set; }

        /// <summary>
        /// Gets the system variables.
        /// </summary>
        [Browsable(false)]
        public SystemVariables SystemVariables { get; private set; }

        /// <summary>
        /// Returns the data source (of the dictionary or of a connection) with the given alias, or null.
        /// </summary>
        public DataSourceBase FindDataSourceByAlias(string alias)
        {
            foreach (Base obj in AllObjects)
            {
                DataSourceBase ds = obj as DataSourceBase;
                if (ds != null && String.Equals(ds.Alias, alias, StringComparison.OrdinalIgnoreCase))
                    return ds;
            }
            return null;
        }

        /// <summary>
        /// Returns the dictionary object with the given name, or null.
        /// </summary>
        public Base FindByName(string name)
        {
            foreach (Base obj in AllObjects)
            {
                if ((obj is DataConnectionBase || obj is DataSourceBase || obj is Relation || obj is Parameter || obj is Total) &&
                    String.Equals(obj.Name, name, StringComparison.OrdinalIgnoreCase))
                    return obj;
            }
            return null;
        }

        /// <summary>
        /// Returns the connection, data source or relation with the given alias, or null.
        /// </summary>
        public DataComponentBase FindByAlias(string alias)
        {
            foreach (Base obj in AllObjects)
            {
                DataComponentBase c = obj as DataComponentBase;
                if (c != null && !(c is Column && !(c is DataSourceBase)) && String.Equals(c.Alias, alias, StringComparison.OrdinalIgnoreCase))
                    return c;
            }
            return null;
        }

        /// <summary>
        /// Returns the given name, with a number added if the dictionary already has an object of that name.
        /// </summary>
        public string CreateUniqueName(string name)
        {
            string result = name;
            int i = 1;
            while (FindByName(result) != null)
            {
                result = name + i.ToString();
                i++;
            }
            return result;
        }

        /// <summary>
        /// Saves the dictionary to a file (.frd).
        /// </summary>
        public void Save(string fileName)
        {
            using (FRWriter writer = new FRWriter())
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
            {
                writer.Write(this);
                writer.Save(stream);
            }
        }

        /// <summary>
        /// Replaces the dictionary's contents with those of a file saved by <see cref="Save"/>.
        /// </summary>
        public void Load(string fileName)
        {
            Clear();
            using (FRReader reader = new FRReader(Report))
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                reader.Load(stream);
                reader.Read(this);
                reader.Resolve();
            }
        }

        /// <summary>
        /// Moves to this dictionary the objects of another one whose names this one doesn't have.
        /// </summary>
        public void Merge(Dictionary source)
        {
            foreach (Base obj in source.ChildObjects)
            {
                if (FindByName(obj.Name) == null)
                    obj.Parent = this;
            }
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (Base c in Connections)
                list.Add(c);
            foreach (Base c in DataSources)
                list.Add(c);
            foreach (Base c in Relations)
                list.Add(c);
            foreach (Base c in Parameters)
                list.Add(c);
            foreach (Base c in Totals)
                list.Add(c);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is DataConnectionBase || child is DataSourceBase || child is Relation || child is Parameter || child is Total;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            if (child is DataConnectionBase)
                Connections.Add(child);
            else if (child is DataSourceBase)
                DataSources.Add(child);
            else if (child is Relation)
                Relations.Add(child);
            else if (child is Parameter)
                Parameters.Add(child);
            else if (child is Total)
                Totals.Add(child);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            Connections.Remove(child);
            DataSources.Remove(child);
            Relations.Remove(child);
            Parameters.Remove(child);
            Totals.Remove(child);
        }

        /// <summary>
        /// Initializes an empty dictionary.
        /// </summary>
        public Dictionary()
        {
            Connections = new ConnectionCollection(this);
            DataSources = new DataSourceCollection(this);
            Relations = new RelationCollection(this);
            Parameters = new ParameterCollection(this);
            Totals = new TotalCollection(this);
            SystemVariables = new SystemVariables(this);
        }
    }
}
