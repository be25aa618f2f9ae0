/*
 * Saves and loads one serialized object per file in Unity's persistent data folder, using
 * BinaryFormatter. Read, Write and Delete each rebuild the path "persistentDataPath/fileName" in
 * one shared static StringBuilder, so calls are meant to run one at a time. Read passes every type
 * named in the stream through GameDataBinder before the object is created. Write deletes any
 * existing file and then creates it fresh.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class FileIOGameData<T> where T : class
{
    /// <summary>
    /// Shared path buffer; each method clears it with Length = 0 before formatting, so no text is
    /// left over from the previous call.
    /// </summary>
    static StringBuilder _sb = new StringBuilder();

    /// <summary>
    /// When the file does not exist, t is left exactly as the caller passed it, so callers can
    /// preset a default value.
    /// </summary>
    public static void Read(string fileName, ref T t)
    {
        _sb.Length = 0;
        _sb.AppendFormat("{0}/{1}", Application.persistentDataPath, fileName);

        string path = _sb.ToString();

        if (File.Exists(path))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // Any type the binder refuses makes Deserialize throw SerializationException, and that
            // exception leaves Read without assigning t.
            bf.Binder = new GameDataBinder();
            FileStream fs = File.Open(path, FileMode.Open);

            t = (T)bf.Deserialize(fs);

            fs.Close();
        }
    }

    public static void Write(string fileName, T t)
    {
        _sb.Length = 0;
        _sb.AppendFormat("{0}/{1}", Application.persistentDataPath, fileName);
        string path = _sb.ToString();

        if (File.Exists(path))
        {
            File.Delete(path);
        }

        BinaryFormatter bf = new BinaryFormatter();
        FileStream fs = File.Create(path);
        bf.Serialize(fs, t);

        fs.Close();
    }

    public static void Delete(string fileName)
    {
        _sb.Length = 0;
        _sb.AppendFormat("{0}/{1}", Application.persistentDataPath, fileName);

        string path = _sb.ToString();

        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    // 저장 데이터에서 게임 데이터 타입과 기본 타입만 허용한다.
    sealed class GameDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // The name is resolved as "typeName, assemblyName". A type that cannot be resolved
            // gives null and is refused the same way as a disallowed type.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Unexpected type in game data: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Array types are checked by their element type. Delegates are refused. Types from T's
        /// assembly are allowed, as are value types from Vector3's assembly. Outside those, only
        /// core-library types in System or System.Collections.Generic pass, and every generic
        /// argument must also pass. For example, List&lt;int&gt; is allowed, while
        /// Dictionary&lt;string, Action&gt; is refused because Action is a delegate.
        /// </summary>
        static bool IsAllowed(Type type)
        {
            if (type.IsArray) return IsAllowed(type.GetElementType());
            if (typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder") return false;
            if (type.Assembly == typeof(T).Assembly) return true;
            if (type.IsValueType && type.Assembly == typeof(Vector3).Assembly) return true;
            if (type.Assembly != typeof(object).Assembly) return false;

            if (type.IsGenericType)
            {
                foreach (Type arg in type.GetGenericArguments())
                {
                    if (!IsAllowed(arg)) return false;
                }
            }

            return type.Namespace == "System" || type.Namespace == "System.Collections.Generic";
        }
    }
}
