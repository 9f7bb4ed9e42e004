// Stand-in for the maker's profile store, Agilent.BELDEREX.Profile: the program editor's window
// layout, kept in an XML file under the user's application data folder.
using System;
using System.IO;
using System.Xml.Serialization;

namespace Agilent.BELDEREX.Profile
{
	public class EditorPreference
	{
		private static readonly XmlSerializer serializer = new XmlSerializer(typeof(Data));
		private Data preferenceData;

		/// <summary>Loads the recorded layout, or the defaults when none is recorded.</summary>
		public EditorPreference()
		{
			preferenceData = new Data();
			if (File.Exists(FileName))
			{
				using (FileStream stream = File.OpenRead(FileName))
				{
					preferenceData = (Data)serializer.Deserialize(stream);
				}
			}
		}

		public static string FileName
		{
			get
			{
				return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Agilent"), "BELDEREX.EditorPreference.xml");
			}
		}

		public Data PreferenceData
		{
			get { return preferenceData; }
		}

		/// <summary>Back to the defaults (no layout recorded).</summary>
		public void Clear()
		{
			preferenceData = new Data();
		}

		public void Record()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FileName));
			using (FileStream stream = File.Create(FileName))
			{
				serializer.Serialize(stream, preferenceData);
			}
		}

		public class Data
		{
			public GeneralPreference General { get; set; } = new GeneralPreference();
		}

		public class GeneralPreference
		{
			public MainWindowPreference EditorMainWindow { get; set; } = new MainWindowPreference();
			public PanePreference MainPane { get; set; } = new PanePreference();
			// the default layout: Candidates and Program List left of the main pane, which holds Program Editor
			public PanePreference Tab1 { get; set; } = new PanePreference { PanelIndex = 1, DockDire = 3 };
			public PanePreference Tab2 { get; set; } = new PanePreference();
			public PanePreference Tab3 { get; set; } = new PanePreference { PanelIndex = 2, DockDire = 3 };
			public PanePreference Tab4 { get; set; } = new PanePreference { PanelIndex = 0, IsMainPane = true };
		}

		public class MainWindowPreference
		{
			public SizePreference BaseSize { get; set; } = new SizePreference();
			public PointPreference Location { get; set; } = new PointPreference();
			public SizePreference MainPaneSize { get; set; } = new SizePreference();
			public PointPreference MainPaneLocation { get; set; } = new PointPreference();
			public bool EditorMainWindowFixedLayout { get; set; }
		}

		/// <summary>A docked pane; -1 (no index, no position) and pinned by default.</summary>
		public class PanePreference
		{
			public int ParentIndex { get; set; } = -1;
			public int DockPaneBottom { get; set; } = -1;
			public int DockPaneRight { get; set; } = -1;
			public int PanelIndex { get; set; } = -1;
			public bool IsMainPane { get; set; }
			public bool Pin { get; set; } = true;
			public int DockDire { get; set; }
			public int DockRootDirection { get; set; }
			public PointPreference Location { get; set; } = new PointPreference { X = -1, Y = -1 };
			public SizePreference Size { get; set; } = new SizePreference { Width = -1, Height = -1 };
		}

		public class PointPreference
		{
			public int X { get; set; }
			public int Y { get; set; }
		}

		public class SizePreference
		{
			public int Width { get; set; }
			public int Height { get; set; }
		}
	}
}
