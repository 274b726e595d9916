/*
 * One name/value text pair for DiagnosticModel.SystemInfo. The Value setter writes this.value
 * because the parameter shadows the field.
 */
namespace ISHDiagnosticTool.Common.Model
{
    using System;

    [Serializable]
    public class SystemInfoModel
    {
        private string name;
        private string value;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
