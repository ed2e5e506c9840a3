// The host's commands that reach into the running game: tap, type, screen and data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using UnityEngine.StandIn;

public static class Commands
{
    /// <summary>
    /// Calls a public method on the scene's object of a type, as a button's onClick set in the scene
    /// would: "Type.Method [argument]".
    /// </summary>
    public static void Tap(string _target)
    {
        string[] _parts = _target.Split(' ', 2);
        if (_parts[0] == "Purchaser.ApplyPurchase") {
            Console.WriteLine("tap: a purchase is applied only by the billing's answer or the server's gift");
            return;
        }
        Type _type;
        string _member;
        object _object = SceneObject("tap", _parts[0], out _type, out _member);
        if (_object == null) {
            return;
        }
        int _count = _parts.Length > 1 ? 1 : 0;
        MethodInfo _method = _type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == _member && m.GetParameters().Length == _count);
        if (_method == null) {
            Console.WriteLine("tap: no method " + _parts[0] + " with " + _count + " argument(s)");
            return;
        }
        object[] _arguments = _count == 0 ? new object[0] : new object[] { Convert(_parts[1], _method.GetParameters()[0].ParameterType) };
        try {
            _method.Invoke(_object, _arguments);
        } catch (TargetInvocationException e) {
            Debug.LogException(e.InnerException);
        }
    }

    /// <summary>Sets the text of an input field on the scene's object of a type, as the player would type
    /// it: "Type.field text".</summary>
    public static void TypeText(string _target)
    {
        string[] _parts = _target.Split(' ', 2);
        Type _type;
        string _member;
        object _object = SceneObject("type", _parts[0], out _type, out _member);
        if (_object == null) {
            return;
        }
        FieldInfo _field = _type.GetField(_member);
        if (_field == null || _field.FieldType != typeof(TMPro.TMP_InputField)) {
            Console.WriteLine("type: no input field " + _parts[0]);
            return;
        }
        ((TMPro.TMP_InputField)_field.GetValue(_object)).text = _parts.Length > 1 ? _parts[1] : "";
    }

    /// <summary>The scene's object of the type named before the dot of "Type.member", or null with a message;
    /// _member is the name after the dot.</summary>
    static object SceneObject(string _command, string _target, out Type _type, out string _member)
    {
        string[] _names = _target.Split('.');
        _type = typeof(GameCtrl).Assembly.GetTypes().FirstOrDefault(t => t.Name == _names[0]);
        _member = _names.Length == 2 ? _names[1] : null;
        if (_type == null || _member == null) {
            Console.WriteLine(_command + ": no type " + _target);
            return null;
        }
        object _object = Player.FindObject(_type);
        if (_object == null) {
            Console.WriteLine(_command + ": no object of " + _type.Name + " in the scene");
        }
        return _object;
    }

    static object Convert(string _value, Type _type)
    {
        if (_type == typeof(string)) {
            return _value;
        }
        if (_type.IsEnum) {
            return Enum.Parse(_type, _value);
        }
        return System.Convert.ChangeType(_value, _type, CultureInfo.InvariantCulture);
    }

    /// <summary>Every active text with its object path.</summary>
    public static void PrintScreen()
    {
        foreach (GameObject _object in Player.AllObjects().Where(o => o != null && o.activeInHierarchy)) {
            foreach (TMPro.TMP_Text _text in _object.GetComponents<TMPro.TMP_Text>()) {
                Console.WriteLine(PathOf(_object.transform) + ": " + _text.text);
            }
            foreach (UnityEngine.UI.Text _text in _object.GetComponents<UnityEngine.UI.Text>()) {
                Console.WriteLine(PathOf(_object.transform) + ": " + _text.text);
            }
        }
    }

    public static string PathOf(Transform _transform)
    {
        return _transform.parent == null ? _transform.name : PathOf(_transform.parent) + "/" + _transform.name;
    }

    /// <summary>The player's DataCtrl as JSON: its serialized fields.</summary>
    public static string DataJson()
    {
        JsonSerializerSettings _settings = new JsonSerializerSettings {
            ContractResolver = new FieldsResolver(),
            Formatting = Formatting.Indented,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };
        _settings.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());
        return JsonConvert.SerializeObject(GameCtrl.instance.data, _settings);
    }

    class FieldsResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type _type)
        {
            return _type.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>().ToList();
        }
    }
}
