namespace Home4English.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings) SettingsBase.Synchronized(new Settings()));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [DebuggerNonUserCode, DefaultSettingValue("http://lessons.example/Home4English/WeeklyLesson.asmx"), ApplicationScopedSetting, SpecialSetting(SpecialSetting.WebServiceUrl)]
        public string Home4English_vn_com_ralrenor_www_WeeklyLesson
        {
            get
            {
                return (string) this["Home4English_vn_com_ralrenor_www_WeeklyLesson"];
            }
        }
    }
}
