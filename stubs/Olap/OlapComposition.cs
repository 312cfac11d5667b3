// Stand-in for the OLAP model library's composition of parts: the types an OLAP source is made
// of, registered by the type of its connection settings.
using System;
using System.Collections.Generic;

namespace Infragistics.Olap
{
	/// <summary>
	/// The part types of one OLAP source, each with the parameter types of the constructor it is
	/// built with.
	/// </summary>
	public class OlapComposition
	{
		private readonly Dictionary<Type, Type[]> _parts = new Dictionary<Type, Type[]>();

		public void AddOlapPart<T>()
		{
			AddOlapPart<T>(Type.EmptyTypes);
		}

		public void AddOlapPart<T>(Type[] constructorParameterTypes)
		{
			_parts[typeof(T)] = constructorParameterTypes;
		}
	}

	/// <summary>
	/// The compositions registered for parts of type <typeparamref name="T"/>, by connection
	/// settings type.
	/// </summary>
	public class OlapContainer<T>
	{
		private static readonly OlapContainer<T> _instance = new OlapContainer<T>();
		private readonly Dictionary<Type, OlapComposition> _compositions = new Dictionary<Type, OlapComposition>();

		public static OlapContainer<T> Instance
		{
			get { return _instance; }
		}

		public void Register(Type connectionSettingsType, OlapComposition composition)
		{
			lock (_compositions)
				_compositions[connectionSettingsType] = composition;
		}
	}
}
