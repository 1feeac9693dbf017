/*
 * Matches strings against a pattern in which '*' stands for any run of characters, including none.
 * The constructor first collapses repeated stars. A pattern that is then just '*' matches
 * everything. Otherwise a leading and a trailing star become two flags, and the rest is split on
 * '*' into ordered pieces. Compare looks for those pieces in order in the message, lower-casing
 * both sides when asked to ignore case, and the lower-cased pieces are built on the first such
 * call and kept for later calls.
 */
using System;
using System.Collections.Generic;

namespace Obrotro.CMI.HotfixExtension.Search
{
    public class WildCardCompare
    {
        /// <summary>
        /// Set only when the collapsed pattern is a single '*', so Compare returns true without
        /// looking at the message.
        /// </summary>
        private bool m_bAlwaysTrue = false;
        private bool m_bStartWildCard = false;
        private bool m_bEndWildCard = false;
        /// <summary>
        /// Pattern pieces between stars, in order, with any leading or trailing star already
        /// removed; for "*ab*cd" this is {"ab","cd"}.
        /// </summary>
        private string[] m_searchList = null;
        /// <summary>
        /// Lower-case copy of m_searchList, filled on the first case-insensitive Compare and reused
        /// by later calls.
        /// </summary>
        private string[] m_searchListLowerCase = null;
        private object m_tag = null;

        public WildCardCompare(string searchStr)
        {
            // Ignore if there are multiple wild card chars (*) in a row 
            string searchString = DeleteMultipleOccurrenceOf('*', searchStr);

            // if string consisted of 1 * character!
            if ((1 == searchString.Length) && ('*' == searchString[0]))
            {
                m_bAlwaysTrue = true;
            }
            else
            {
                ParseWildCardString(searchString);
            }
        }

        /// <summary>
        /// Keeps the first character of each run of the given character and drops the rest of the
        /// run, so with '*' the input "a**b***" becomes "a*b*"; other characters are copied
        /// unchanged.
        /// </summary>
        static public string DeleteMultipleOccurrenceOf(char character, string findStr)
        {
            bool bPrevCharMatch = false;
            char[] tempWord = new char[findStr.Length];
            int index = 0;

            for (int i = 0; i < findStr.Length; i++)
            {
                if (findStr[i] == character)
                {
                    if (!bPrevCharMatch)
                    {
                        tempWord[index++] = findStr[i];
                    }
                    bPrevCharMatch = true;
                }
                else
                {
                    tempWord[index++] = findStr[i];
                    bPrevCharMatch = false;
                }
            }
            return new string(tempWord, 0, index);
        }

        private void ParseWildCardString(string findStr)
        {
            string findStrCopy = findStr;

            // The leading star is removed before the trailing check, so that check looks at the
            // shortened string.
            if ('*' == findStrCopy[0])
            {
                findStrCopy = findStrCopy.Remove(0, 1);
                m_bStartWildCard = true;
            }

            if ('*' == findStrCopy[findStrCopy.Length - 1])
            {
                findStrCopy = findStrCopy.Remove(findStrCopy.Length - 1, 1);
                m_bEndWildCard = true;
            }

            // split up string in each *
            m_searchList = findStrCopy.Split(new char[] { '*' });
        }

        /// <summary>
        /// Compare a string with a WildCard string
        /// </summary>
        ///  
        /// <returns>True if the string matches with the search string (with wildcard)</returns>
        public  bool Compare(string message, bool bCaseSensitive)
        {
            if (m_bAlwaysTrue)
                return true;

            string[] compWords;
            string   compMessage;
            if (bCaseSensitive)
            {
                compWords = m_searchList;
                compMessage = message;
            }
            else
            {
                // Built once and cached, so later case-insensitive calls only lower-case the
                // message.
                if (m_searchListLowerCase == null)
                {
                    int compWordsCount = m_searchList.Length;
                    compWords = new string[compWordsCount];
                    for (int i = 0; i < compWordsCount; i++)
                    {
                        compWords[i] = m_searchList[i].ToLower();
                    }
                    m_searchListLowerCase = compWords;
                }
                else
                {
                    compWords = m_searchListLowerCase;
                }
                compMessage = message.ToLower();
            }

            // search char that was not separated by the wildcard (*)
            if (m_searchList.Length == 1)
            {
                // A single piece decides the result on its own: stars on both sides mean contains,
                // a leading star means ends with, a trailing star means starts with, and no star
                // means CompareTo must return 0.
                if (m_bStartWildCard)
                {
                    if (m_bEndWildCard)
                        return (compMessage.IndexOf(compWords[0]) >= 0);
                    else
                        return compMessage.EndsWith(compWords[0]);
                }
                else
                {
                    if (m_bEndWildCard)
                        return compMessage.StartsWith(compWords[0]);
                    else
                        return (0 == compMessage.CompareTo(compWords[0]));
                }
            }

            int index = 0;

            // With two or more pieces, the first must sit at position 0 unless the pattern began
            // with a star. For "ab*cd*ef" and "abXcdYef": "ab" is at 0, so index becomes 2; "cd"
            // is found at 3, so index becomes 5; the message ends with "ef", so the result is
            // true.
            index = compMessage.IndexOf(compWords[0]);

            if (m_bStartWildCard)
            {
                if (index < 0)
                    return false;
            }
            else
            {
                if (index != 0)
                    return false;
            }

            index += compWords[0].Length;

            // Middle pieces, neither first nor last, must each be found after the end of the piece
            // before.
            for (int i = 1; i < (compWords.Length - 1); i++)
            {
                index = compMessage.IndexOf(compWords[i], index);
                if (index < 0)
                    return false;
                else
                    index += compWords[i].Length;
            }

            // With a trailing star the last piece is searched from index, since more text may
            // follow it; otherwise the message must end with it.
            if (m_bEndWildCard)
                return (compMessage.IndexOf(compWords[compWords.Length - 1], index) > 0);
            else
                return compMessage.EndsWith(compWords[compWords.Length - 1]);
        }

        /// <summary>
        /// Object stored by the caller alongside the pattern; Compare never reads it.
        /// </summary>
        public object Tag
        {
            set { m_tag = value; }
            get { return m_tag; }
        }
    }
}
