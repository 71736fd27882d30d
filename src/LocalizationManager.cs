/*
 * Gives the text to show for a Korean source text in the device's language. The texts of each
 * language ship as Localization/<language>.txt, one "source<TAB>text" line each with \n for a line
 * break; a text with no entry, and every text on a Korean device, is shown as it is.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LocalizationManager
{
    static LocalizationManager m_instance;
    public static LocalizationManager Instance
    {
        get
        {
            if (m_instance == null || m_instance.m_language != Application.systemLanguage)
            {
                m_instance = new LocalizationManager(Application.systemLanguage);
            }

            return m_instance;
        }
    }

    SystemLanguage m_language;
    Dictionary<string, string> m_texts = new Dictionary<string, string>();

    LocalizationManager(SystemLanguage language)
    {
        m_language = language;

        Stream stream = typeof(LocalizationManager).Assembly.GetManifestResourceStream(string.Format("Localization/{0}.txt", language));
        if (stream == null)
        {
            return;
        }

        using (StreamReader reader = new StreamReader(stream))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] pair = line.Replace("\\n", "\n").Split('\t');
                if (pair.Length == 2 && line.StartsWith("#") == false)
                {
                    m_texts[pair[0]] = pair[1];
                }
            }
        }
    }

    public string GetText(string text)
    {
        string localized;
        if (text != null && m_texts.TryGetValue(text, out localized))
        {
            return localized;
        }

        return text;
    }
}
