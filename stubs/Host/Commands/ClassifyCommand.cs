using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonClassification.Entities;
using CommonClassification.Modules;
using weldavik.bridge;
using weldavik.bridge.cache;
using WeldavikDefinitionBridge;
using XmlClr;

namespace Host
{
	/// <summary>
	/// The host's part for 033_CommonClassification: reads the mapping files of the host's folders below a root
	/// (sys, user and project, each with a Classification folder) into its classification cache, opens the
	/// classifier the way the host does, and writes the mappings that changed back into the file of their level.
	/// </summary>
	class ClassifyCommand : ICommand
	{
		public string Name => "classify";
		public string Usage => "<root> modal|modeless <mapping> [level [outputLevel [filterMapping [definitionToUpdate]]]]"
			+ " | <root> nodes <mapping> <nodesFile> | <root> select <definition> [id,id,...] [selectionName]";

		private static readonly Level[] s_fileLevels = { Level.LEVEL_PRODUCT, Level.LEVEL_INSTALLATION, Level.LEVEL_COMPLETE };
		private readonly weldavik.bridge.classification.Admin m_classifications = new weldavik.bridge.classification.Admin();
		private readonly Dictionary<(string, Level), ClassificationMappingAdmin> m_files = new Dictionary<(string, Level), ClassificationMappingAdmin>();
		private CommonClassificationModule m_module;

		public int Run(string[] args)
		{
			m_module = new CommonClassificationModule();
			m_module.vInit(new Directories(args[0]), m_classifications, new weldavik.bridge.definition.Admin());
			vLoadMappings();
			string Arg(int i, string sDefault) => args.Length > i ? args[i] : sDefault;
			switch (args[1])
			{
				case "modal":
					m_module.vClassify(args[2], Arg(5, null), int.Parse(Arg(3, "2")), int.Parse(Arg(4, "1")), Arg(6, ""), null);
					vSaveMappings();
					break;
				case "modeless":
					m_module.vClassify(args[2], Arg(5, null), int.Parse(Arg(3, "2")), int.Parse(Arg(4, "1")), Arg(6, ""),
						new ClassificationCallback(vSaveMappings, Application.ExitThread));
					Application.Run();
					break;
				case "nodes":
					m_module.vClassifyNodes(args[2], ReadNodes(args[3]));
					vSaveMappings();
					break;
				case "select":
					return Select(args[2], Arg(3, ""), Arg(4, ""));
				default:
					Console.Error.WriteLine("usage: classify " + Usage);
					return 2;
			}
			return 0;
		}

		private string sFolder(Level level)
		{
			return m_module.ClassificationDispatcher.sPathGet(ClassificationDispatcher.getBaseLevel(level));
		}

		private static List<(string Source, string Classified)> Pairs(ClassificationMappingAdmin mapping)
		{
			return mapping.GetClassifiedIds().SelectMany(c => mapping.GetSourceIds(c).Select(s => (s, c))).ToList();
		}

		/// <summary>Every mapping file of each level (definition files beside them are skipped).</summary>
		private void vLoadMappings()
		{
			foreach (Level level in s_fileLevels)
			{
				string sFolder = this.sFolder(level);
				if (!Directory.Exists(sFolder))
					continue;
				foreach (string sFile in Directory.GetFiles(sFolder, "*.xml"))
				{
					if (new XmlHelper().Deserialize<ClassificationMapping>(sFile, true) == null)
						continue;
					var mapping = new ClassificationMappingAdmin(Path.GetFileNameWithoutExtension(sFile), sFolder);
					m_files[(mapping.sId, level)] = mapping;
					m_classifications.vClassificationLoad(mapping.sId, level, new Cache(mapping.GetSourceDefinitionId(),
						mapping.GetClassificationDefinitionId(), mapping.sGetLayoutType(), mapping.sGetSourceRoot(),
						mapping.sGetClassificationRoot(), mapping.sGetClassificationFilter()), Pairs(mapping));
				}
			}
		}

		/// <summary>Writes each level's mappings that differ from its file (a new file takes the header of another level's).</summary>
		private void vSaveMappings()
		{
			foreach (string sMapping in m_files.Keys.Select(k => k.Item1).Distinct().ToList())
			{
				foreach (Level level in s_fileLevels)
				{
					var own = m_classifications.ownMappingsGet(sMapping, level);
					m_files.TryGetValue((sMapping, level), out ClassificationMappingAdmin file);
					if (own == null || (file != null && new HashSet<(string, string)>(Pairs(file)).SetEquals(own)))
						continue;
					ClassificationMappingAdmin changed = (file ?? m_files.First(k => k.Key.Item1 == sMapping).Value).GetEmptyCopy();
					changed.sPath = sFolder(level);
					foreach (var (sSource, sClassified) in own)
						changed.vAddMapping(sSource, sClassified);
					changed.vSave();
					m_files[(sMapping, level)] = changed;
					Console.WriteLine("saved " + Path.Combine(changed.sPath, sMapping + ".xml"));
				}
			}
		}

		/// <summary>The host's nodes from a text file: one "id name" a line, indented two spaces a level; the first is the top.</summary>
		private static weldavik.bridge.definition.Node ReadNodes(string sFile)
		{
			var root = new weldavik.bridge.definition.Node();
			var path = new List<weldavik.bridge.definition.Node>();
			foreach (string sLine in File.ReadAllLines(sFile).Where(l => l.Trim().Length > 0))
			{
				int iDepth = (sLine.Length - sLine.TrimStart().Length) / 2;
				string[] parts = sLine.Trim().Split(new[] { ' ' }, 2);
				string sName = parts.Length > 1 ? parts[1] : parts[0];
				if (path.Count == 0)
				{
					root.item().Id = parts[0];
					root.item().Name = sName;
					path.Add(root);
					continue;
				}
				path.RemoveRange(iDepth, path.Count - iDepth);
				path.Add(path[iDepth - 1].nodeAdd(parts[0], sName, ""));
			}
			return root;
		}

		/// <summary>Shows the definition in the module's item selection and prints what was chosen.</summary>
		private int Select(string sDefinition, string sSelected, string sSelectionName)
		{
			var definitions = m_module.ClassificationDispatcher.GetDefinition();
			definitions.vSetDefinition(sDefinition);
			var definition = definitions.GetDefinition(sDefinition, Definition.Entities.Level.Complete).m_definition;
			TreeNode Node(string sId, string sName, EntriesTypeEntry[] entries)
			{
				var node = new TreeNode(sName) { Tag = new EntriesTypeEntry { Id = sId, Name = sName } };
				foreach (EntriesTypeEntry entry in entries ?? new EntriesTypeEntry[0])
					node.Nodes.Add(Node(entry.Id, entry.Name, entry.Entries));
				return node;
			}
			var ui = m_module.SelectItemsUI;
			ui.ClassificationNodes = Node(definition.Id, definition.Name, definition.Entries);
			ui.SelectedItems = sSelected.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			ui.sSelectionName = sSelectionName;
			Console.WriteLine("DialogResult: " + ui.ShowDialog());
			Console.WriteLine("SelectedItems: " + string.Join(",", ui.SelectedItems));
			Console.WriteLine("sSelectionName: " + ui.sSelectionName);
			return 0;
		}
	}
}
