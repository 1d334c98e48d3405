/*
 * Formats digits typed into a TextMeshPro input field as a phone number in the pattern (123)
 * 456-7890. Non-digits are rejected with (char)0. For a digit, the loop walks every position up to
 * the current text length. Only the case equal to that length appends, adding the digit with any
 * bracket, space or dash due there. Every case passed also overwrites the caret, so pos ends at
 * the value for that length.
 */
using UnityEngine;
using System;

namespace TMPro
{
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            if (ch < '0' || ch > '9')
                return (char)0;

            // Trace: empty text gives "(1" with caret 2; at length 3 a digit adds ") " to give
            // "(123) " and caret 6; at length 8 a dash follows, giving "(123) 456-" and caret 10;
            // the digit at length 13 completes "(123) 456-7890" with caret 14.
            for (int length = text.Length, i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length)
                        {
                            text = "(" + ch.ToString();
                        }
                        pos = 2;
                        break;
                    // Lengths 1, 4, 5 and 9 are never reached by typing from empty; at 4, 5 and 9
                    // the missing separator is inserted before the digit.
                    case 1:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 3;
                        break;
                    case 3:
                        if (i == length)
                        {
                            text += ch.ToString() + ") ";
                        }
                        pos = 6;
                        break;
                    case 4:
                        if (i == length)
                        {
                            text += ") " + ch.ToString();
                        }
                        pos = 7;
                        break;
                    case 5:
                        if (i == length)
                        {
                            text += " " + ch.ToString();
                        }
                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 8;
                        break;
                    case 8:
                        if (i == length)
                        {
                            text += ch.ToString() + "-";
                        }
                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                        {
                            text += "-" + ch.ToString();
                        }
                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 13;
                        break;
                    case 13:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 14;
                        break;
                    // At 14 characters or more nothing is appended and the caret ends at 14 from
                    // the last case, yet the digit is still returned.
                    default:

                        break;
                }
            }

            return ch;
        }
    }
}
