/*
 * Builds a random string from selectable character groups, using a cryptographic random source.
 * Execute reads the length range, the group switches and the optional special, excluded and
 * start-with-letter settings. It builds letter, digit and special-character lists, removes
 * excluded characters and merges the lists into one pool. It draws a length and fills positions
 * from the pool. The last three positions go to any group not yet used, so a string longer than
 * three characters contains every non-empty group. SecureRandom drives System.Random with bytes
 * from RNGCryptoServiceProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WorkflowEngineNS.Functions.MathFunctions
{
    public class RandomString : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "RandomString";
        public VarType ReturnType => VarType.String;
        public string[] Overloads => new string[] { "RandomString(MinLenght, MaxLenght, UpperCase, LowerCase, Digits)", "RandomString(MinLenght, MaxLenght, UpperCase, LowerCase, Digits, \"SpecialChar\", \"ExcludeChar\", startWithLetter)" };
        public string Description => "Gibt einen zufällig generierten String zurück.";
        public DateTime ValidDate => dateV0152;

        public RandomString()
        {
            SetMinMaxParameterCount(5, 8);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // These direct casts, unlike the Get helpers, need the parameters to be boxed int,
            // bool and string already; any other type throws InvalidCastException.
            int minLength = (int)Parameter[0];
            int maxLength = (int)Parameter[1];
            bool upperCase = (bool) Parameter[2];
            bool lowerCase = (bool)Parameter[3];
            bool digits = (bool)Parameter[4];
            string specialCharacter = string.Empty;
            string excludeCharacter = string.Empty;
            bool startWithLetter = false;

            if (Parameter.Length > 5)
            {
                specialCharacter = (string)Parameter[5];
            }

            if (Parameter.Length > 6)
            {
                excludeCharacter = (string)Parameter[6];
            }

            if (Parameter.Length > 7)
            {
                startWithLetter = (bool)Parameter[7];
            }

            // This check looks only at the switches and the special-character text, before any
            // exclusions are applied.
            if (!lowerCase && !upperCase && !digits && specialCharacter.Length == 0)
            {
                throw new Exception("Es wurden keine Zeichen definiert (UpperCase, LowerCase, Digits, SpecialChar)!");
            }

            List<char> letterList = new List<char>(52);
            List<char> digitList = new List<char>(10);
            List<char> specialCharacterList = new List<char>(20);

            if (upperCase | lowerCase)
            {
                letterList.AddRange(GetLetters(upperCase, lowerCase));
            }

            if (digits)
            {
                // Code points 48 to 57 are the ASCII digits '0' to '9'.
                digitList.AddRange(GetCharacters(48, 57));
            }

            if (specialCharacter != string.Empty)
            {
                specialCharacterList.AddRange(specialCharacter.ToCharArray());
            }

            // Exclusion works character by character: ExcludeChar "O0l1" removes those four
            // characters from all three groups before the pool is built.
            letterList.RemoveAll(c => excludeCharacter.Contains(c));
            digitList.RemoveAll(c => excludeCharacter.Contains(c));
            specialCharacterList.RemoveAll(c => excludeCharacter.Contains(c));

            List<char> allCharacters = new List<char>(letterList.Count + digitList.Count + specialCharacterList.Count);
            allCharacters.AddRange(letterList);
            allCharacters.AddRange(digitList);
            allCharacters.AddRange(specialCharacterList);

            System.Random rand = new SecureRandom();

            // The upper bound of Next is exclusive, hence maxLength + 1, so 8 and 12 give a length
            // from 8 to 12. A minLength above maxLength + 1 makes Next throw
            // ArgumentOutOfRangeException.
            int length = rand.Next(minLength, maxLength + 1);
            StringBuilder result = new StringBuilder(length);

            bool firstLetter = true;
            // The group guarantees apply only to lengths above three, since they rely on the last
            // three positions.
            bool checkLetter = letterList.Count > 0 && length > 3;
            bool checkDigit = digitList.Count > 0 && length > 3;
            bool checkSpecialCharacter = specialCharacterList.Count > 0 && length > 3;

            for (int index = 0; index < length; index++)
            {
                char actualChar;

                // Applies only at position 0, and only when letters exist and the length exceeds
                // three; otherwise startWithLetter has no effect.
                if (firstLetter & checkLetter & startWithLetter)
                {
                    actualChar = GetRandomChar(letterList, rand);
                }
                else if (checkLetter && index >= length - 3)
                {
                    actualChar = GetRandomChar(letterList, rand);
                }
                else if (checkDigit && index >= length - 3)
                {
                    actualChar = GetRandomChar(digitList, rand);
                }
                else if (checkSpecialCharacter && index >= length - 3)
                {
                    actualChar = GetRandomChar(specialCharacterList, rand);
                }
                else
                {
                    actualChar = GetRandomChar(allCharacters, rand);
                }

                result.Append(actualChar);
                firstLetter = false;

                // A pool draw that belongs to a group also clears that group's flag, so a group
                // already present needs no reserved slot.
                if (checkLetter && letterList.Contains(actualChar))
                {
                    checkLetter = false;
                }

                if (checkDigit && digitList.Contains(actualChar))
                {
                    checkDigit = false;
                }

                if (checkSpecialCharacter && specialCharacterList.Contains(actualChar))
                {
                    checkSpecialCharacter = false;
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Next(count) returns 0 to count - 1, so every element of the list can be picked with
        /// equal chance.
        /// </summary>
        private char GetRandomChar(List<char> characterList, System.Random rand)
        {
            int index = rand.Next(characterList.Count);
            return characterList[index];
        }

        /// <summary>
        /// Upper case replaces the initial list with A to Z, and lower case then appends a to z,
        /// giving up to 52 letters.
        /// </summary>
        private List<char> GetLetters(bool upperCase, bool lowerCase)
        {
            List<char> result = new List<char>(60);

            if (upperCase)
            {
                result = GetCharacters(65, 90);
            }

            if (lowerCase)
            {
                result.AddRange(GetCharacters(97, 122));
            }

            result.TrimExcess();

            return result;
        }

        /// <summary>
        /// Returns every character from minValue to maxValue, both inclusive.
        /// </summary>
        private List<char> GetCharacters(int minValue, int maxValue)
        {
            List<char> result = new List<char>(maxValue - minValue + 1);

            for (int value = minValue; value <= maxValue; value++)
            {
                result.Add((char)value);
            }

            return result;
        }

        private sealed class SecureRandom : System.Random
        {
            private readonly RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();

            /// <summary>
            /// Takes 8 random bytes and keeps the top 53 bits by shifting right by 11. Dividing by
            /// 2^53 gives a double in [0, 1) with full mantissa precision, which Random's Next
            /// overloads then scale.
            /// </summary>
            protected override double Sample()
            {
                byte[] buffer = new byte[8];
                provider.GetBytes(buffer);
                return (BitConverter.ToUInt64(buffer, 0) >> 11) / (double)(1UL << 53);
            }
        }
    }
}
