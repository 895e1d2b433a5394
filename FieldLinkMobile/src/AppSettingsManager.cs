/*
 * Reads the embedded appsettings.json once, when Settings is first read, and keeps it as one
 * JObject. The indexer then walks it by colon-separated keys. If the resource is missing or not
 * valid JSON, _settings stays null, and every lookup returns an empty string.
 */
using System;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace FieldLinkMobile
{
	class AppSettingsManager
	{
		private static AppSettingsManager _instance;

		private readonly JObject _settings;

		const string NAMESPACE = "FieldLinkMobile";
		const string FILENAME = "appsettings.json";

		private AppSettingsManager()
		{
			try
			{
				var assembly = typeof(AppSettingsManager).GetTypeInfo().Assembly;
				// The resource name is built from the two constants as
				// "FieldLinkMobile.appsettings.json".
				using (System.IO.StreamReader stream = new System.IO.StreamReader(assembly.GetManifestResourceStream($"{NAMESPACE}.{FILENAME}")))
				{
					string result = stream.ReadToEnd();
					_settings = JObject.Parse(result);
				}
			}
			catch (Exception)
			{
			}
		}

		public static AppSettingsManager Settings
		{
			get
			{
				if (_instance == null)
				{
					_instance = new AppSettingsManager();
				}
				return _instance;
			}
		}

		public string this[string name]
		{
			get
			{
				try
				{
					// For example, "Api:Url" reads _settings["Api"]["Url"]. A missing segment
					// yields null, so the next step throws and the catch returns an empty string.
					var parameters = name.Split(':');
					var value = _settings[parameters[0]];
					for (int i = 1; i < parameters.Length; i++)
					{
						value = value[parameters[i]];
					}
					return value.ToString();
				}
				catch (Exception)
				{
					return string.Empty;
				}
			}
		}
	}
}
