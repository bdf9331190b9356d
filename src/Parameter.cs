/*
 * Defines typed procedure parameters. Each sealed class passes a fixed .NET type and an optional
 * default-value expression string to ParameterBase. The static Parameter class gives short factory
 * calls for three of these types, always without a default.
 */
using System;
using Intel.DAL.Common.BinaryUtilities;
using Intel.DAL.Common.DataTree;

namespace Intel.DAL.Services.Job
{
    /// <summary>
    /// The factories cover only String, BitData and TreeNav. Array parameters and any parameter
    /// with a default must be created through their constructors.
    /// </summary>
    public sealed class Parameter
    {
        public static ParameterString String(string identifierName)
        {
            return new ParameterString(identifierName);
        }

        public static ParameterBitData BitData(string identifierName)
        {
            return new ParameterBitData(identifierName);
        }

        public static ParameterTreeNav TreeNav(string identifierName)
        {
            return new ParameterTreeNav(identifierName);
        }
    }

    /// <summary>
    /// ParameterBase supplies Name, Type and DefaultValueExpressionString, which satisfy
    /// IParameter, so this class only has to choose the type.
    /// </summary>
    [Serializable]
    public sealed class ParameterString : ParameterBase, IParameter
    {
        public ParameterString(string identifierName) : base(identifierName, typeof(string), null)
        {
        }

        /// <summary>
        /// The default is stored as the text given. Nothing here checks that text against the
        /// parameter type.
        /// </summary>
        public ParameterString(string identifierName, string defaultValue)
            : base(identifierName, typeof(string), defaultValue)
        {
        }
    }

    [Serializable]
    public sealed class ParameterBitData : ParameterBase, IParameter
    {
        public ParameterBitData(string identifierName)
            : base(identifierName, typeof(BitData), null)
        {
        }

        public ParameterBitData(string identifierName, string defaultValue)
            : base(identifierName, typeof(BitData), defaultValue)
        {
        }
    }

    /// <summary>
    /// The type passed is BitData[], an array, unlike ParameterBitData, which uses a single
    /// BitData.
    /// </summary>
    [Serializable]
    public sealed class ParameterBitDataArray : ParameterBase, IParameter
    {
        public ParameterBitDataArray(string identifierName)
            : base(identifierName, typeof(BitData[]), null)
        {
        }

        public ParameterBitDataArray(string identifierName, string defaultValue)
            : base(identifierName, typeof(BitData[]), defaultValue)
        {
        }
    }

    /// <summary>
    /// The type is string[], and the default is still a single expression string, not an array.
    /// </summary>
    [Serializable]
    public sealed class ParameterStringArray : ParameterBase, IParameter
    {
        public ParameterStringArray(string identifierName)
            : base(identifierName, typeof(string[]), null)
        {
        }

        public ParameterStringArray(string identifierName, string defaultValue)
            : base(identifierName, typeof(string[]), defaultValue)
        {
        }
    }

    /// <summary>
    /// There is only a no-default constructor, so a TreeNav parameter always has a null default
    /// expression.
    /// </summary>
    [Serializable]
    public sealed class ParameterTreeNav : ParameterBase, IParameter
    {
        public ParameterTreeNav(string identifierName)
            : base(identifierName, typeof(TreeNav), null)
        {
        }
    }
}
