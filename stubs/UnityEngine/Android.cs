// Stand-in for the Unity 4 engine (UnityEngine): AndroidJavaObject/AndroidJavaClass. A Java class name is looked up
// as a .NET type of that full name among the loaded assemblies (stubs/Android), and its static members are
// called by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;
		/// <summary>
		/// The arguments are ignored and nothing stands behind the object, unlike Unity, which
		/// constructs a Java instance with them.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static bool referencesLoaded;
		readonly Type type;

		public AndroidJavaClass(string className) : base(className)
		{
			type = Find(className);
			if (type == null && !referencesLoaded)
			{
				referencesLoaded = true;
				LoadReferences();
				type = Find(className);
			}
			if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
		}
		static Type Find(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null) return t;
			}
			return null;
		}
		// The assemblies that the entry assembly and the loaded ones reference; then the application's own
		// assemblies (a project reference used only through class-name strings leaves no metadata reference).
		static void LoadReferences()
		{
			HashSet<string> seen = new HashSet<string>();
			Queue<Assembly> todo = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			Assembly entry = Assembly.GetEntryAssembly();
			if (entry != null) todo.Enqueue(entry);
			while (todo.Count > 0)
				foreach (AssemblyName n in todo.Dequeue().GetReferencedAssemblies())
				{
					if (!seen.Add(n.FullName)) continue;
					try { todo.Enqueue(Assembly.Load(n)); } catch (Exception) { }
				}
			string tpa = AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES") as string;
			if (tpa == null) return;
			string baseDir = System.IO.Path.GetFullPath(AppContext.BaseDirectory);
			foreach (string path in tpa.Split(System.IO.Path.PathSeparator))
			{
				if (!System.IO.Path.GetFullPath(path).StartsWith(baseDir)) continue;
				try { Assembly.Load(AssemblyName.GetAssemblyName(path)); } catch (Exception) { }
			}
		}

		/// <summary>
		/// Takes the first static method whose name, count and argument types fit (null only for
		/// reference types), else the first with that name and count, rather than a JNI signature
		/// as in Unity.
		/// </summary>
		MethodInfo Method(string name, object[] args)
		{
			int n = args == null ? 0 : args.Length;
			MethodInfo best = null;
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if (m.Name != name || m.GetParameters().Length != n) continue;
				ParameterInfo[] ps = m.GetParameters();
				bool fits = true;
				for (int i = 0; i < n && fits; i++) fits = args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]);
				if (fits) return m;
				if (best == null) best = m;
			}
			if (best == null) throw new Exception("java.lang.NoSuchMethodError: no static method " + name + " with " + n + " arguments in " + className);
			return best;
		}
		object Call(string name, object[] args)
		{
			MethodInfo m = Method(name, args);
			ParameterInfo[] ps = m.GetParameters();
			object[] a = new object[ps.Length];
			for (int i = 0; i < a.Length; i++) a[i] = Convert(args[i], ps[i].ParameterType);
			return m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, a, null);
		}
		static object Convert(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v;
			return System.Convert.ChangeType(v, Nullable.GetUnderlyingType(t) ?? t);
		}
		static T As<T>(object v) { return v == null ? default(T) : (T)Convert(v, typeof(T)); }

		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return As<ReturnType>(Call(methodName, args)); }
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			FieldInfo f = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
			if (f != null) return As<FieldType>(f.GetValue(null));
			// A static property is read too, where Unity reads only a Java field.
			PropertyInfo p = type.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static);
			if (p != null) return As<FieldType>(p.GetValue(null));
			throw new Exception("java.lang.NoSuchFieldError: " + fieldName + " in " + className);
		}
	}
}
