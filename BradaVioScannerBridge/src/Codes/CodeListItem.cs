/*
 * Models a code entry with a number, an id and one attribute for each value of the attribute-type
 * enum, all created in the constructor. Equality compares the code number and the attribute lists
 * position by position and ignores the id.
 */
using System;
using System.Collections.Generic;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.Codes
{
    public class CodeListItem
    {
        private readonly String m_codeNumber;
        private readonly int m_codeId;

        private readonly List<CodeListAttribute> m_codeListAttributeList = new List<CodeListAttribute>();        

        public CodeListItem(String codeNumber, int codeId)
        {
            m_codeNumber = codeNumber;
            m_codeId = codeId;

            // Enum.GetValues yields values ordered by their underlying number, so two items built
            // here list their attributes in the same order, which the positional comparison in ==
            // relies on.
            foreach (CodeAttributeType codeAttributeType in Enum.GetValues(typeof(CodeAttributeType)))
            {
                m_codeListAttributeList.Add(new CodeListAttribute(codeAttributeType));
            }
        }

        public String CodeNumber
        {
            get { return m_codeNumber; }
        }

        public int CodeId
        {
            get { return m_codeId; }
        }

        /// <summary>
        /// Returns the live list, so callers can change its contents; == therefore checks the
        /// counts before indexing.
        /// </summary>
        public List<CodeListAttribute> CodeListAttributeList
        {
            get { return m_codeListAttributeList; }
        }

        public static bool operator ==(CodeListItem x, CodeListItem y)
        {
            // Casting to object avoids calling this overloaded operator recursively.
            if (((object)x)==null && ((object)y)==null)
            {
                return true;
            }

            if (((object)x) == null || ((object)y) == null)
            {
                return false;
            }

            if (x.CodeListAttributeList.Count != y.CodeListAttributeList.Count)
            {
                return false;
            }

            if (x.CodeNumber != y.CodeNumber)
            {
                return false;
            }

            // Each pair is compared with CodeListAttribute's own != operator.
            for (int i = 0; i < x.CodeListAttributeList.Count; i++)
            {
                if (x.CodeListAttributeList[i] != y.CodeListAttributeList[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static bool operator !=(CodeListItem x, CodeListItem y)
        {
            return !(x == y);
        }
        public override bool Equals(object obj)
        {
            // An argument that is not a CodeListItem becomes null, so Equals("x") returns false.
            return this == (obj as CodeListItem);
        }
        /// <summary>
        /// Hashes only the code number, since the attribute values are settable; equal items share
        /// a code number, so they hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return m_codeNumber == null ? 0 : m_codeNumber.GetHashCode();
        }
    }
}
