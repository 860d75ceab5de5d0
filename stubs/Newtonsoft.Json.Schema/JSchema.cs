// Stand-in for Newtonsoft.Json.Schema (Json.NET Schema, served only under AGPL): JSchema (Parse, Load),
// JSchemaReaderSettings, JSchemaUrlResolver, ValidationError, ErrorType and the JToken.IsValid overloads that
// 007's JSON validator calls. Schemas are read and payloads validated by NJsonSchema (MIT); its errors are
// handed back in the shape the callers read (Message, LineNumber, LinePosition, Path, ErrorType, ChildErrors).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using NJsonSchema.Validation;

namespace Newtonsoft.Json.Schema
{
    /// <summary>Lets a schema's $ref entries be resolved by URL, relative to the settings' BaseUri.</summary>
    public class JSchemaUrlResolver
    {
    }

    public class JSchemaReaderSettings
    {
        /// <summary>When set, $ref entries to other files or URLs are resolved, relative to BaseUri.</summary>
        public JSchemaUrlResolver Resolver { get; set; }

        /// <summary>Where the schema was read from.</summary>
        public Uri BaseUri { get; set; }
    }

    /// <summary>A JSON schema.</summary>
    public class JSchema
    {
        private JSchema(NJsonSchema.JsonSchema schema)
        {
            Schema = schema;
        }

        internal NJsonSchema.JsonSchema Schema { get; }

        /// <summary>Reads a schema from its JSON text; references inside the document are resolved.</summary>
        public static JSchema Parse(string json)
        {
            return new JSchema(Run(() => NJsonSchema.JsonSchema.FromJsonAsync(json)));
        }

        /// <summary>Reads a schema; with a resolver, references to other documents are resolved relative to BaseUri.</summary>
        public static JSchema Load(JsonReader reader, JSchemaReaderSettings settings)
        {
            var json = JToken.ReadFrom(reader).ToString(Formatting.None);
            var baseUri = settings?.BaseUri;
            if (settings?.Resolver == null || baseUri == null)
                return Parse(json);
            var documentPath = baseUri.IsFile ? baseUri.LocalPath : baseUri.AbsoluteUri;
            return new JSchema(Run(() => NJsonSchema.JsonSchema.FromJsonAsync(json, documentPath)));
        }

        // Run off the caller's synchronization context, so a UI thread waiting here cannot deadlock.
        private static NJsonSchema.JsonSchema Run(Func<Task<NJsonSchema.JsonSchema>> load)
        {
            return Task.Run(load).GetAwaiter().GetResult();
        }
    }

    /// <summary>The kind of a validation error, as far as the callers tell kinds apart.</summary>
    public enum ErrorType
    {
        None,
        Required,
        AnyOf,
    }

    /// <summary>One way in which a JSON value breaks its schema.</summary>
    public class ValidationError
    {
        public string Message { get; internal set; }
        public int LineNumber { get; internal set; }
        public int LinePosition { get; internal set; }

        /// <summary>The JSON path of the value, e.g. "b2b[0].inv[1].val".</summary>
        public string Path { get; internal set; }

        public ErrorType ErrorType { get; internal set; }

        /// <summary>The errors of the sub-schemas (e.g. each branch of an anyOf).</summary>
        public IList<ValidationError> ChildErrors { get; internal set; }
    }

    public static class SchemaExtensions
    {
        public static bool IsValid(this JToken source, JSchema schema, out IList<ValidationError> errors)
        {
            errors = Validate(source, schema);
            return errors.Count == 0;
        }

        /// <summary>Each error as one line: message, path, line and position.</summary>
        public static bool IsValid(this JToken source, JSchema schema, out IList<string> errorMessages)
        {
            var errors = Validate(source, schema);
            errorMessages = errors
                .Select(e => string.Format("{0} Path '{1}', line {2}, position {3}.", e.Message, e.Path, e.LineNumber, e.LinePosition))
                .ToList();
            return errors.Count == 0;
        }

        private static IList<ValidationError> Validate(JToken source, JSchema schema)
        {
            return schema.Schema.Validate(source).Select(Convert).ToList();
        }

        private static ValidationError Convert(NJsonSchema.Validation.ValidationError error)
        {
            var result = new ValidationError
            {
                Message = Describe(error),
                LineNumber = error.HasLineInfo ? error.LineNumber : 0,
                LinePosition = error.HasLineInfo ? error.LinePosition : 0,
                Path = error.Token?.Path ?? TrimPath(error.Path),
                ErrorType = error.Kind == ValidationErrorKind.PropertyRequired ? ErrorType.Required
                    : error.Kind == ValidationErrorKind.NotAnyOf ? ErrorType.AnyOf
                    : ErrorType.None,
            };
            if (error is ChildSchemaValidationError withChildren)
                result.ChildErrors = withChildren.Errors.SelectMany(pair => pair.Value).Select(Convert).ToList();
            return result;
        }

        private static string TrimPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return "";
            return path.StartsWith("#/", StringComparison.Ordinal) ? path.Substring(2) : path.TrimStart('#');
        }

        private static string Describe(NJsonSchema.Validation.ValidationError error)
        {
            var property = string.IsNullOrEmpty(error.Property) ? "" : " '" + error.Property + "'";
            var value = error.Token == null ? "" : " Value: " + error.Token.ToString(Formatting.None) + ".";
            switch (error.Kind)
            {
                case ValidationErrorKind.PropertyRequired:
                    return "Required property" + property + " is missing.";
                case ValidationErrorKind.NoAdditionalPropertiesAllowed:
                    return "Property" + property + " has not been defined and the schema does not allow additional properties.";
                case ValidationErrorKind.NotAnyOf:
                    return "JSON does not match any schemas from 'anyOf'.";
                case ValidationErrorKind.NotOneOf:
                    return "JSON is valid against no schemas or more than one schema from 'oneOf'.";
                case ValidationErrorKind.NotAllOf:
                    return "JSON does not match all schemas from 'allOf'.";
                case ValidationErrorKind.NotInEnumeration:
                    return "Value of" + property + " is not defined in enum." + value;
                case ValidationErrorKind.PatternMismatch:
                    return "String of" + property + " does not match regex pattern '" + error.Schema?.Pattern + "'." + value;
                case ValidationErrorKind.StringTooShort:
                    return "String of" + property + " is shorter than the minimum length of " + error.Schema?.MinLength + "." + value;
                case ValidationErrorKind.StringTooLong:
                    return "String of" + property + " exceeds the maximum length of " + error.Schema?.MaxLength + "." + value;
                case ValidationErrorKind.NumberTooSmall:
                    return "Number of" + property + " is less than the minimum of " + error.Schema?.Minimum + "." + value;
                case ValidationErrorKind.NumberTooBig:
                case ValidationErrorKind.IntegerTooBig:
                    return "Number of" + property + " is greater than the maximum of " + error.Schema?.Maximum + "." + value;
                default:
                    return Words(error.Kind.ToString()) + (property.Length > 0 ? " for" + property : "") + "." + value;
            }
        }

        // "StringExpected" -> "String expected"
        private static string Words(string name)
        {
            var text = new System.Text.StringBuilder();
            foreach (var c in name)
            {
                if (char.IsUpper(c) && text.Length > 0)
                    text.Append(' ').Append(char.ToLowerInvariant(c));
                else
                    text.Append(c);
            }
            return text.ToString();
        }
    }
}
