/*
 * Stores a parameter's name, type and default expression text once at construction and exposes
 * them read-only. ToString joins them into one line and writes "null" for a missing type or name.
 */
using System;

namespace Intel.DAL.Services.Job
{
    [Serializable]
    public abstract class ParameterBase
    {
        private readonly string _name;
        private readonly Type _type;
        private readonly string _defaultValueExprStr;

        public ParameterBase(string name, Type type, string defaultValueExprStr)
        {
            _name = name;
            _type = type;
            _defaultValueExprStr = defaultValueExprStr;
        }

        public string Name { get { return _name; } }
        public Type Type { get { return _type; } }
        public string DefaultValueExpressionString { get { return _defaultValueExprStr; } }

        /// <summary>
        /// For example, type string, name "path" and default null give "String path " with a
        /// trailing space, because the third slot becomes empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "{0} {1} {2}",
                _type != null ? _type.Name : "null",
                _name != null ? _name : "null",
                _defaultValueExprStr != null ? string.Format("default={0}", _defaultValueExprStr) : "" );
        }
    }
}
