// Stand-in for Firebase's Firebase.RemoteConfig.ConfigValue: a value kept as text and read as string, bool, long or double.
using System;
using System.Globalization;

namespace Firebase.RemoteConfig
{
    /// <summary>
    /// Firebase's ConfigValue also exposes the raw Data bytes and the value's Source (static,
    /// default or remote); this stub keeps only the text.
    /// </summary>
    public struct ConfigValue
    {
        private readonly string text;

        internal ConfigValue(object value)
        {
            if (value == null)
            {
                text = string.Empty;
            }
            else if (value is bool b)
            {
                text = b ? "true" : "false";
            }
            else
            {
                text = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        public string StringValue
        {
            get { return text ?? string.Empty; }
        }

        public bool BooleanValue
        {
            get
            {
                string s = StringValue.Trim().ToLowerInvariant();
                switch (s)
                {
                    case "1":
                    case "true":
                    case "t":
                    case "yes":
                    case "y":
                    case "on":
                        return true;
                    case "":
                    case "0":
                    case "false":
                    case "f":
                    case "no":
                    case "n":
                    case "off":
                        return false;
                }
                throw new FormatException("ConfigValue '" + StringValue + "' is not a boolean.");
            }
        }

        public long LongValue
        {
            get
            {
                string s = StringValue.Trim();
                return s.Length == 0 ? 0L : long.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
        }

        public double DoubleValue
        {
            get
            {
                string s = StringValue.Trim();
                return s.Length == 0 ? 0.0 : double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
        }
    }
}
