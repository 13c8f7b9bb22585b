/*
 * Pairs an attribute type, fixed at construction, with a settable string value, and defines value
 * equality over both so two instances match when type and value agree.
 */
using System.Diagnostics.CodeAnalysis;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.Codes
{
    public class CodeListAttribute
    {
        private readonly CodeAttributeType m_codeListAttributeType;
        /// <summary>
        /// Stays null until AttributeValue is set.
        /// </summary>
        private string m_attributeValue;
        public CodeListAttribute(CodeAttributeType codeListAttributeType)
        {
            m_codeListAttributeType = codeListAttributeType;
        }
        public CodeAttributeType CodeListAttributeType
        {
            get
            {
                return m_codeListAttributeType;
            }
        }
        public string AttributeValue
        {
            get
            {
                return m_attributeValue;
            }
            set
            {
                m_attributeValue = value;
            }
        }
        public static bool operator ==(CodeListAttribute x, CodeListAttribute y)
        {
            // Casting to object bypasses this overloaded operator, which would otherwise recurse.
            if (((object)x == null) && ((object)y == null))
            {
                return true;
            }// if

            if ((object)x == null || (object)y == null)
            {
                return false;
            }// if

            // String inequality compares contents, so two null values count as equal.
            if (x.AttributeValue != y.AttributeValue)
                return false;
            if (x.CodeListAttributeType != y.CodeListAttributeType)
                return false;
            return true;
        }
        public static bool operator !=(CodeListAttribute x, CodeListAttribute y)
        {
            return !(x == y);
        }
        public override bool Equals(object obj)
        {
            // Any object that is not a CodeListAttribute becomes null here and so compares unequal
            // to this instance.
            return this == obj as CodeListAttribute;
        }
        public override int GetHashCode()
        {
            // Hashes only the type, so the hash does not change when AttributeValue is set.
            return m_codeListAttributeType.GetHashCode();
        }
    }
}
