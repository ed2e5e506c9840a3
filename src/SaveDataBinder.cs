using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

/// <summary>
/// Lets a BinaryFormatter build only the types a save holds: DataCtrl and the types of its fields,
/// through arrays, lists and base classes. A downloaded save naming any other type is refused.
/// </summary>
public class SaveDataBinder : SerializationBinder
{
    static HashSet<Type> allowed;

    public override Type BindToType(string _assemblyName, string _typeName)
    {
        if (allowed == null)
        {
            allowed = new HashSet<Type>();
            Allow(typeof(DataCtrl));
        }

        Type type = Type.GetType(_typeName + ", " + _assemblyName);
        if (type == null || !allowed.Contains(type))
        {
            throw new SerializationException("Not a type of a save: " + _typeName);
        }
        return type;
    }

    static void Allow(Type _type)
    {
        if (!allowed.Add(_type))
        {
            return;
        }
        if (_type.IsArray)
        {
            Allow(_type.GetElementType());
        }
        foreach (Type argument in _type.GetGenericArguments())
        {
            Allow(argument);
        }
        for (Type t = _type; t != null; t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Allow(field.FieldType);
            }
        }
    }
}
