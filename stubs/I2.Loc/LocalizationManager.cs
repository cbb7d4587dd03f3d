// Stand-in for I2 Localization's LocalizationManager: terms read from Assets/Localization/I2Languages.tsv.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        /// <summary>Term → row of the file (column 0 the term, then one column per language).</summary>
        static Dictionary<string, string[]> terms;
        static string[] languages;
        static string current = "English";
        internal static readonly List<Localize> Localizes = new List<Localize>();
        internal static readonly List<LocalizationParamsManager> ParamManagers = new List<LocalizationParamsManager>();

        public static string CurrentLanguage
        {
            get { return current; }
            set { current = value; LocalizeAll(); }
        }

        /// <summary>The term's text in the current language, or null when the term is unknown.</summary>
        public static string GetTranslation(string Term)
        {
            Load();
            int column = Array.IndexOf(languages, current);
            if (Term == null || column < 1 || !terms.TryGetValue(Term, out string[] row) || column >= row.Length)
                return null;
            return row[column];
        }

        public static void LocalizeAll()
        {
            foreach (Localize localize in Localizes.ToArray())
                if (localize != null) localize.OnLocalize();
        }

        /// <summary>A parameter's value: from a manager on the object first, then from a global one.</summary>
        internal static string GetParameterValue(string param, GameObject owner)
        {
            LocalizationParamsManager own = owner.GetComponent<LocalizationParamsManager>();
            string value = own != null ? own.GetParameterValue(param) : null;
            foreach (LocalizationParamsManager manager in ParamManagers)
                if (value == null && manager != null) value = manager.GetParameterValue(param);
            return value;
        }

        static void Load()
        {
            if (terms != null) return;
            terms = new Dictionary<string, string[]>();
            languages = new string[0];
            string path = Path.Combine(Application.dataPath, "Localization", "I2Languages.tsv");
            if (!File.Exists(path)) return;
            string[] lines = File.ReadAllLines(path);
            languages = lines[0].Split('\t');
            for (int i = 1; i < lines.Length; i++)
            {
                string[] row = lines[i].Split('\t');
                if (row[0].Length > 0) terms[row[0]] = row;
            }
        }
    }
}
