// Stand-in for the Firebase Analytics SDK: no event leaves this machine, each one is written to the log.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
	public class Parameter
	{
		readonly string name;
		readonly object value;

		public Parameter(string parameterName, string parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}

		public Parameter(string parameterName, long parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}

		public override string ToString()
		{
			return name + "=" + value;
		}
	}

	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name)
		{
			Debug.Log("FirebaseAnalytics event " + name);
		}

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			Debug.Log("FirebaseAnalytics event " + name + " (" + string.Join(", ", parameters.Select(p => p.ToString())) + ")");
		}
	}
}
