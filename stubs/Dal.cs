// Stand-ins for the DAL types that this assembly names (IStateNav, TreeNav, IDataStream, BitData
// and the target topology's Node). They belong to the rest of DAL, which no registry serves; only
// the members that the job engine stand-in and the example call are here.
using System.Collections.Generic;
using Intel.DAL.Common.IState;

namespace Intel.DAL.Common.IState
{
    public interface IStateNav
    {
        string Name { get; }
        string GetAttribute(string name);
        IStateNav[] Children { get; }
    }
}

namespace Intel.DAL.Common.DataTree
{
    public class TreeNav : IStateNav
    {
        private readonly string _name;
        private readonly Dictionary<string, string> _attributes = new Dictionary<string, string>();
        private readonly List<TreeNav> _children = new List<TreeNav>();

        public TreeNav(string name)
        {
            _name = name;
        }

        public string Name { get { return _name; } }
        public IStateNav[] Children { get { return _children.ToArray(); } }

        public string GetAttribute(string name)
        {
            string value;
            return _attributes.TryGetValue(name, out value) ? value : null;
        }

        public TreeNav SetAttribute(string name, object value)
        {
            _attributes[name] = value != null ? value.ToString() : null;
            return this;
        }

        public TreeNav AddChild(string name)
        {
            TreeNav child = new TreeNav(name);
            _children.Add(child);
            return child;
        }
    }
}

namespace Intel.DAL.Common.Utils
{
    public interface IDataStream
    {
    }
}

namespace Intel.DAL.Common.BinaryUtilities
{
    public class BitData
    {
    }
}

namespace Intel.DAL.Services.TargetTopology
{
    public class Node
    {
        private readonly string _name;

        public Node(string name)
        {
            _name = name;
        }

        public string Name { get { return _name; } }
    }
}
