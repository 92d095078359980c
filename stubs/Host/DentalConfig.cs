// Stand-in for the host CAD program's configuration layer (DentalConfig, DentalConfigControl; a CAD
// system: not rebuilt). Settings are one instance per type, translations give their key, message
// boxes print their text and buttons to standard output and answer from a queue that the example or
// a test fills (button 0 when it is empty), the user settings file is a real XML file, and the pin
// database is read from the XML file it is given.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using DentalConfig.Utils;

namespace DentalConfig
{
	public class TranslationTable
	{
		public string this[string key] => key;

		public string StringFormat(string key, params object[] args) => key + " " + string.Join(" ", args);
	}

	public class IconTable
	{
		/// <summary>The host's pictures are not here.</summary>
		public BitmapSource this[string key] => null;
	}

	public class ApplicationSettingsProviderCAD
	{
		public string UserSettingsFileFullName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DentalHostStandIn", "UserSettings.xml");
	}

	public class ConfigBase
	{
		private static readonly ConcurrentDictionary<Type, object> s_settings = new ConcurrentDictionary<Type, object>();

		public static TranslationTable Translation { get; } = new TranslationTable();

		public static IconTable Icon { get; } = new IconTable();

		public static ApplicationSettingsProviderCAD ApplicationSettings => GetSettings<ApplicationSettingsProviderCAD>();

		public static T GetSettings<T>() where T : new() => (T)s_settings.GetOrAdd(typeof(T), _ => new T());
	}

	public static class MultiMessageBoxMoveable
	{
		/// <summary>The user's answers, button indices, taken in order.</summary>
		public static readonly ConcurrentQueue<int> Answers = new ConcurrentQueue<int>();

		internal static int NextAnswer(int whenEmpty) => Answers.TryDequeue(out int answer) ? answer : whenEmpty;

		/// <summary>
		/// A first entry that is null or names a picture (".Picture") is the box's icon; the answer
		/// counts the buttons after it.
		/// </summary>
		public static int Show(string text, IList<string> buttons)
		{
			List<string> list = buttons.ToList();
			string icon = null;
			if (list.Count > 0 && (list[0] == null || list[0].EndsWith(".Picture")))
			{
				icon = list[0] ?? "";
				list.RemoveAt(0);
			}
			int answer = NextAnswer(0);
			Console.WriteLine("[message] " + text + (icon != null ? " {icon " + icon + "}" : "") + " buttons: " + string.Join(" | ", list.Select((b, i) => i + "=" + b)) + " -> " + answer);
			return answer;
		}
	}

	public class Setting
	{
		public const string Section = "ApplicationSettingsProviderCAD";

		public Setting(string name, List<KeyValuePair<string, string>> values)
		{
			Name = name;
		}

		public string Name { get; }

		public bool MarkForRemovalFromUserSettings { get; set; }

		public bool WasModifiedByUser { get; set; }

		public object SelectedValue { get; set; }

		public object CurrentValue { get; set; }

		/// <summary>Writes the setting into the user settings file (or removes it there).</summary>
		public bool ApplySetting(out string error)
		{
			error = null;
			string file = ConfigBase.ApplicationSettings.UserSettingsFileFullName;
			try
			{
				XDocument doc = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement("UserSettings"));
				XElement section = doc.Root.Elements("Section").FirstOrDefault(e => (string)e.Attribute("name") == Section);
				if (section == null)
				{
					section = new XElement("Section", new XAttribute("name", Section));
					doc.Root.Add(section);
				}
				section.Elements("Setting").Where(e => (string)e.Attribute("name") == Name).Remove();
				if (!MarkForRemovalFromUserSettings)
				{
					section.Add(new XElement("Setting", new XAttribute("name", Name), Convert.ToString(CurrentValue)));
				}
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
				doc.Save(file);
				return true;
			}
			catch (Exception e)
			{
				error = e.Message;
				return false;
			}
		}

		/// <summary>The value stored in the user settings file, converted to the type; null when absent.</summary>
		public static object QueryUserConfigFile(string file, string section, string name, Type type, out string error)
		{
			error = null;
			try
			{
				XElement setting = XDocument.Load(file).Root.Elements("Section")
					.Where(e => (string)e.Attribute("name") == section).Elements("Setting")
					.FirstOrDefault(e => (string)e.Attribute("name") == name);
				return setting == null ? null : Convert.ChangeType(setting.Value, type);
			}
			catch (Exception e)
			{
				error = e.Message;
				return null;
			}
		}
	}
}

namespace DentalConfig.Utils
{
	public static class DLLSearchPathUtil
	{
		public static readonly List<string> RegisteredDirectories = new List<string>();

		public static void RegisterDLLDirectory(string directory)
		{
			lock (RegisteredDirectories)
			{
				RegisteredDirectories.Add(directory);
			}
		}

		public static void UnregisterDLLDirectory(string directory)
		{
			lock (RegisteredDirectories)
			{
				RegisteredDirectories.Remove(directory);
			}
		}
	}

	public class OpResult<T>
	{
		private readonly string m_error;

		public OpResult(T result, string error)
		{
			Result = result;
			m_error = error;
		}

		public bool Success => m_error == null;

		public T Result { get; }

		public string GetErrorMessage() => m_error;
	}
}

namespace DentalConfig.ScanManager.Model
{
	public class TactilePinInfo
	{
		public string PinType { get; set; }
	}

	public class TactilePinInfoDatabase
	{
		public List<TactilePinInfo> PinInfos { get; } = new List<TactilePinInfo>();

		/// <summary>Reads &lt;TactilePinInfoDatabase&gt;&lt;TactilePinInfo PinType="..."/&gt;...</summary>
		public static OpResult<TactilePinInfoDatabase> LoadFromFile(string file)
		{
			try
			{
				TactilePinInfoDatabase db = new TactilePinInfoDatabase();
				foreach (XElement pin in XDocument.Load(file).Root.Elements("TactilePinInfo"))
				{
					db.PinInfos.Add(new TactilePinInfo { PinType = (string)pin.Attribute("PinType") });
				}
				return new OpResult<TactilePinInfoDatabase>(db, null);
			}
			catch (Exception e)
			{
				return new OpResult<TactilePinInfoDatabase>(null, e.Message);
			}
		}
	}
}

namespace DentalConfigControl
{
	public class MultiMessageBoxOptionsSettings<T>
	{
		/// <summary>The templates are WPF ones in the host; kept as objects here.</summary>
		public MultiMessageBoxOptionsSettings(string title, object itemTemplate, List<T> options, List<int> values)
		{
			Options = options;
		}

		public List<T> Options { get; }

		public T UseAsDefaultValue { get; set; }

		public object ItemsPanelTemplate { get; set; }
	}

	public class MultiMessageBoxWithOptionsResult<T>
	{
		public int Result;

		public T SelectedOption;
	}

	public static class MultiMessageBoxWithOptionsMoveable
	{
		/// <summary>Takes two answers: the button, then the option's index (the default option when empty).</summary>
		public static MultiMessageBoxWithOptionsResult<T> Show<T>(string text, MultiMessageBoxOptionsSettings<T> settings, string[] buttons)
		{
			int button = DentalConfig.MultiMessageBoxMoveable.NextAnswer(0);
			int option = DentalConfig.MultiMessageBoxMoveable.NextAnswer(Math.Max(0, settings.Options.IndexOf(settings.UseAsDefaultValue)));
			MultiMessageBoxWithOptionsResult<T> result = new MultiMessageBoxWithOptionsResult<T>
			{
				Result = button,
				SelectedOption = option < settings.Options.Count ? settings.Options[option] : default
			};
			Console.WriteLine("[options] " + text + " options: " + string.Join(" | ", settings.Options.Select((o, i) => i + "=" + o)) + " buttons: " + string.Join(" | ", buttons.Select((b, i) => i + "=" + b)) + " -> " + button + ", " + result.SelectedOption);
			return result;
		}
	}
}
