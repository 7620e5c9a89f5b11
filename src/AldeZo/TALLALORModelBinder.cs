using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace AldeZo
{
	/// <summary>
	/// Reads the types of a saved plan (.mlm), the model, its levels and its members, and refuses
	/// any other type in the file before an object of it is built.
	/// </summary>
	public class TALLALORModelBinder : SerializationBinder
	{
		private static Type[] _planTypes = { typeof(TALLALORModel), typeof(FRNMLMLevel), typeof(FRNMLMPerson) };

		public override Type BindToType(string assemblyName, string typeName)
		{
			string planAssembly = typeof(TALLALORModel).Assembly.GetName().Name;
			// Only the simple assembly name is compared, so the version, culture and key of the
			// assembly that saved the plan don't matter.
			if( planAssembly == new AssemblyName(assemblyName).Name )
			{
				foreach(Type t in _planTypes)
					if( t.FullName == typeName )
						return t;
			}
			// Reached for every type not listed above.
			throw new SerializationException("Not a Commission Banker plan: " + typeName);
		}
	}
}
