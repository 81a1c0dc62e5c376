// Stand-in for Unity's Android JNI bridge: each call goes, by the Java class's and the method's name, to the
// stand-in of the game's Android side in AndroidPlugin.cs.
using System;
using System.Reflection;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}

	public class AndroidJavaObject
	{
		private readonly object alvo;
		private readonly Type tipo;

		internal AndroidJavaObject(object alvo, Type tipo)
		{
			this.alvo = alvo;
			this.tipo = tipo;
		}

		private object Chama(string methodName, object[] args, BindingFlags tipoDoMetodo)
		{
			Type[] tipos = Array.ConvertAll(args, a => a.GetType());
			// Looks the method up by name and the exact runtime types of its arguments. If no
			// method matches, this stub throws MissingMethodException, where Unity throws
			// AndroidJavaException.
			MethodInfo metodo = tipo.GetMethod(methodName, BindingFlags.Public | tipoDoMetodo, null, tipos, null);
			if (metodo == null)
				throw new MissingMethodException(tipo.Name, methodName);
			object r = metodo.Invoke(alvo, args);
			return r != null && !(r is string) && !r.GetType().IsPrimitive ? new AndroidJavaObject(r, r.GetType()) : r;
		}

		public void Call(string methodName, params object[] args) { Chama(methodName, args, BindingFlags.Instance); }
		public T Call<T>(string methodName, params object[] args) { return (T)Chama(methodName, args, BindingFlags.Instance); }
		public void CallStatic(string methodName, params object[] args) { Chama(methodName, args, BindingFlags.Static); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Chama(methodName, args, BindingFlags.Static); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(null, AndroidPlugin.Classes.Por(className)) { }
	}
}
