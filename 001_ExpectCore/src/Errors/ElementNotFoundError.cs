/*
 * Describes a named element that could not be found (keyword, specification, property or field,
 * class, method, constructor or fixture) and the element it was searched in. The factory methods
 * fix the two kinds and may replace the message template. ToString fills that template by
 * position: {0} name, {1} target, {2} kind, {3} target kind, {4} additional data. Equality and
 * hashing compare only the names and kinds.
 */
namespace Expect.Core.Errors
{
    public class ElementNotFoundError :NFitError
    {
        /// <summary>
        /// Element à trouver.
        /// </summary>
        public ElementKind Kind { get; private set; }

        /// <summary>
        /// Element dans lequel rechercher l'élément.
        /// </summary>
        public ElementKind TargetKind { get; private set; }

        /// <summary>
        /// Nom de l'élément recherché
        /// </summary>
        public string ElementName { get; private set; }

        /// <summary>
        /// Nom de l'élément dans lequel rechercher.
        /// </summary>
        public string ElementTarget { get; private set; }

        /// <summary>
        /// Only Method and Constructor set this, to the argument count as text; only their
        /// templates read it through {4}.
        /// </summary>
        public string AdditionnalData { get; set; }

        /// <summary>
        /// Default template, kept by Keyword and Specification. The other factories replace it in
        /// an object initializer, which runs after the constructor.
        /// </summary>
        private string errorFormat = "named element \"{0}\" of kind {2} is missing on {3} \"{1}\"";

        public ElementNotFoundError(ElementKind kind, string elementName, string elementTarget, ElementKind targetkind)
        {
            this.Kind = kind;
            this.ElementName = elementName;
            this.ElementTarget = elementTarget;
            this.TargetKind = targetkind;
        }

        public static ElementNotFoundError Keyword(string elementName)
        {
            return new ElementNotFoundError(ElementKind.Keyword, elementName, null, ElementKind.Fixture);
        }

        public static ElementNotFoundError Specification(string elementName)
        {
            return new ElementNotFoundError(ElementKind.Specification, elementName, null, ElementKind.Class);
        }

        public static ElementNotFoundError PropertyOrField(string elementName ,string elementTarget)
        {
            return new ElementNotFoundError(ElementKind.PropertyOrField, elementName, elementTarget, ElementKind.Class)
                { errorFormat = "The class {1} does not contain a property or field \"{0}\""};
        }

        public static ElementNotFoundError Class(string elementName, ElementKind targetKind)
        {
            return new ElementNotFoundError(ElementKind.Class, elementName, null, targetKind)
                    { errorFormat = "No {3} class found for \"{0}\"" };
        }

        /// <summary>
        /// Example: Method("Run", "Calc", 2) gives the text No method "Run" with 2 arguments found
        /// on class "Calc".
        /// </summary>
        public static ElementNotFoundError Method(string elementName, string elementTarget, int numArgs)
        {
            return new ElementNotFoundError(ElementKind.Method, elementName, elementTarget, ElementKind.Class) 
            { 
                AdditionnalData = numArgs.ToString(),
                errorFormat = "No method \"{0}\" with {4} arguments found on class \"{1}\"" };
        }

        public static ElementNotFoundError Constructor(string elementTarget, int numArgs)
        {
            // There is no element name here, so the template uses only the target {1} and the
            // argument count {4}.
            return new ElementNotFoundError(ElementKind.Constructor,  null, elementTarget, ElementKind.Class) 
                { AdditionnalData = numArgs.ToString() ,
                  errorFormat = "No constructor with {4} arguments found on class \"{1}\""};
        }

        public static ElementNotFoundError Fixture(string elementName)
        {
            return new ElementNotFoundError(ElementKind.Fixture, elementName, null, ElementKind.Class)
                { errorFormat = "Fixture class \"{0}\" not found" };
        }

        public override string ToString()
        {
            // string.Format writes a null argument as an empty string, so a missing name or target
            // leaves a gap instead of throwing.
            return string.Format(errorFormat,  ElementName, ElementTarget, Kind, TargetKind, AdditionnalData);
        }

        /// <summary>
        /// AdditionnalData and the template are ignored, so two Method errors that differ only in
        /// argument count are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var that = obj as ElementNotFoundError;
            if (that == null) return false;

            return that.ElementName == ElementName
                        && that.ElementTarget == ElementTarget
                        && that.Kind == Kind
                        && that.TargetKind == TargetKind;
        }

        public override int GetHashCode()
        {
            // Null names hash as the empty string, so this matches Equals.
            return (ElementName ?? string.Empty).GetHashCode() ^ (ElementTarget ?? string.Empty).GetHashCode()
                        ^ Kind.GetHashCode() ^ TargetKind.GetHashCode();
        }
    }
}
