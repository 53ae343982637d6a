// Stand-in for Odin Inspector and Odin Serializer: editor attributes that do nothing, and the serialized bases (the asset loader fills their fields, [OdinSerialize] ones too).
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition, bool animate = true) { }
        public ShowIfAttribute(string condition, object optionalValue, bool animate = true) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string condition, bool animate = true) { }
        public HideIfAttribute(string condition, object optionalValue, bool animate = true) { }
    }

    public abstract class SerializedScriptableObject : ScriptableObject
    {
        protected virtual void OnAfterDeserialize() { }
    }

    public abstract class SerializedMonoBehaviour : MonoBehaviour
    {
        protected virtual void OnAfterDeserialize() { }
    }
}

namespace Sirenix.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OdinSerializeAttribute : Attribute
    {
    }
}
