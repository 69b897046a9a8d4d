// Stand-in for Firebase's Firebase.Analytics.Parameter (an event parameter: a name and a string, integer or real value).
using System;
using System.Globalization;

namespace Firebase.Analytics
{
    public class Parameter
    {
        private readonly string name;
        private readonly object value;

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

        public Parameter(string parameterName, double parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public override string ToString()
        {
            return name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
