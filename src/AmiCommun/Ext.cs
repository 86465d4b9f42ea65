using System.Text.Json;
using AmiLite.Enums;

namespace AmiCommun
{
    public static class Ext
    {
        /// <summary>
        /// True when the sequence is not null and holds at least one item.
        /// </summary>
        public static bool HasRows<T>(this IEnumerable<T> source) => source != null && source.Any();
        public static bool HasRows<T>(this List<T> source) => source != null && source.Count > 0;
        public static bool HasRows<T>(this T[] source) => source != null && source.Length > 0;

        /// <summary>
        /// Independent copy made through JSON: public properties are copied, [JsonIgnore] ones and
        /// fields are not.
        /// </summary>
        public static T CreateDeepCopy<T>(this T source) => JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(source));

        public static NonOui ToNonOui(this bool value) => value ? NonOui.Oui : NonOui.Non;
        public static bool ToBool(this NonOui value) => value == NonOui.Oui;
    }

    public static class ReflectService
    {
        /// <summary>
        /// The [Description] text of the value, else its name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));
            return attribute?.Description ?? value.ToString();
        }
    }

    public static class TexteFormat
    {
        /// <summary>
        /// Stored form of a phone number: its digits only; null gives "".
        /// </summary>
        public static string FormatPhoneToInt(this string phone) => phone == null ? "" : new string(phone.Where(char.IsAsciiDigit).ToArray());

        /// <summary>
        /// Display form: the digits in pairs separated by spaces, "0102030405" gives "01 02 03 04
        /// 05"; null or "" gives "".
        /// </summary>
        public static string FormatPhone(this string phone)
        {
            var digits = phone.FormatPhoneToInt();
            return string.Join(" ", digits.Chunk(2).Select(x => new string(x)));
        }

        /// <summary>
        /// A French number: 10 digits starting with 0 once spaces, dots, dashes and slashes are
        /// removed.
        /// </summary>
        public static bool FormatPhoneIsValid(this string phone)
        {
            if (phone == null) return false;
            var digits = new string(phone.Where(c => c != ' ' && c != '.' && c != '-' && c != '/').ToArray());
            return digits.Length == 10 && digits[0] == '0' && NumericFormat.IsNumeric(digits);
        }
    }

    public static class NumericFormat
    {
        /// <summary>
        /// True for a non-empty string of digits only.
        /// </summary>
        public static bool IsNumeric(string value) => !string.IsNullOrEmpty(value) && value.All(char.IsAsciiDigit);
    }

    public static class DateHours
    {
        /// <summary>
        /// Sentinel for an unset date.
        /// </summary>
        public static readonly DateTime Date1900 = new DateTime(1900, 1, 1);
        /// <summary>
        /// Far-future constant, used where a row has no real date but must sort last.
        /// </summary>
        public static readonly DateTime Date2078 = new DateTime(2078, 12, 31);

        /// <summary>
        /// A time of day.
        /// </summary>
        public class DayTime
        {
            public int Hour { get; set; }
            public int Minute { get; set; }
        }

        /// <summary>
        /// The short date, or "" for an unset date (MinValue, Date1900, Date2078).
        /// </summary>
        public static string ToShortDateString_(this DateTime date) =>
            date == DateTime.MinValue || date == Date1900 || date == Date2078 ? "" : date.ToShortDateString();
    }

    public static class City
    {
        static readonly Lazy<(string Code, string Name)[]> Communes = new(() =>
        {
            using var stream = typeof(City).Assembly.GetManifestResourceStream("AmiCommun.communes.csv");
            using var reader = new StreamReader(stream);
            return reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                         .Select(x => x.Split(';')).Select(x => (x[0], x[1])).ToArray();
        });

        /// <summary>
        /// Gives { INSEE code, name } for a commune code from the autocompletion or a typed name
        /// (any case), read from the communes list shipped with the library; what the list does not
        /// hold comes back as given.
        /// </summary>
        public static Task<string[]> CityCodeCityNameGetBy(this string codeOrName, string name)
        {
            (string Code, string Name) ByName(string typed) =>
                Communes.Value.FirstOrDefault(x => string.Equals(x.Name, typed?.Trim(), StringComparison.OrdinalIgnoreCase));

            var found = Communes.Value.FirstOrDefault(x => x.Code == codeOrName?.Trim());
            if (found.Code == null) found = ByName(codeOrName);
            if (found.Code == null) found = ByName(name);
            return Task.FromResult(found.Code == null ? new[] { codeOrName, name } : new[] { found.Code, found.Name });
        }
    }
}
