/*
 * Tree node with an id, name, path, item type and files size, holding its sub-nodes in Children;
 * the constructor starts Children as an empty list, so a new node never has it null.
 */
using System.Collections.Generic;

namespace model
{
    public class DatabaseDirView
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string path;

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        private ItemType type;

        public ItemType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Gets or sets the Files Size
        /// </summary>
        /// <value>
        /// The Files Size
        /// </value>
        private long filesSize = 0;
        public long FilesSize
        {
            get { return filesSize; }
            set { filesSize = value; }
        }

        private List<DatabaseDirView> children;

        public List<DatabaseDirView> Children
        {
            get { return children; }
            set { children = value; }
        }

        public DatabaseDirView()
        {
            children = new List<DatabaseDirView>();
        }

        /// <summary>
        /// Create shallow copy
        /// </summary>
        /// <returns>
        /// The Database Dir View
        /// </returns>
        public DatabaseDirView ShallowCopy()
        {
            // MemberwiseClone copies field values only, so the copy shares the same Children list
            // with the original; adding or removing children through either one changes both.
            return (DatabaseDirView)this.MemberwiseClone();
        }
    }
}
