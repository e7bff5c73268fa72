using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.Generic;

namespace Welbetor.IA.Rcct.Common.CustomControl.MessageBox
{
    /// <summary>
    /// This class is used for detecting the tokens present in the 
    /// desired string.
    /// </summary>
    public static class TextBlockHelper
    {
        /// <summary>
        /// The default is an empty string. FormattedTextChanged runs on every change and parses the
        /// text into inlines.
        /// </summary>
        public static readonly DependencyProperty FormattedTextProperty = DependencyProperty.RegisterAttached ("FormattedText", typeof (string), typeof (TextBlockHelper), new UIPropertyMetadata ("", FormattedTextChanged));
        /// <summary>
        /// Gets the formatted text.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>The dependency property</returns>
        public static string GetFormattedText (DependencyObject obj)
        {
            return (string)obj.GetValue (FormattedTextProperty);
        }
 
        /// <summary>
        /// Sets the formatted text.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">The value of the dependency property.</param>
        public static void SetFormattedText (DependencyObject obj, string value)
        {
            obj.SetValue (FormattedTextProperty, value);
        }
 
        /// <summary>
        /// Traverses the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>An <see cref="Inline"/> object that holds all the inline-level content.</returns>
        private static Inline Traverse(string value)
        {
            //Splits the sequence of characters into sections by determining which 
            //substrings are delimited by elements. 
            string[] sections = SplitIntoSections(value);
 
            //Checks whether the sections contain only one element and that element is running text 
            //(i.e. not wrapped in a token).
            if (sections.Length.Equals(1))
            {
                string text = sections[0];
                string token;
                int startIndex;
                int endIndex;
                
                if (GetTokenInfo(text, out token, out startIndex, out endIndex))
                {
                    //Gets the internal text for the token.
                    string subString = token.Length.Equals(endIndex - startIndex) ? null : text.Substring(token.Length, text.Length - 1 - (token.Length * 2));
                    switch (token.ToUpper())
                    {
                        //Bold formatting
                        case "<B>":
                        case "<BOLD>":
                            return new Bold(Traverse(subString));

                        //Italic formatting
                        case "<I>":
                        case "<ITALIC>":
                            return new Italic(Traverse(subString));

                        //Underline formatting
                        case "<U>":
                        case "<UNDERLINE>":
                            return new Underline(Traverse(subString));

                        //Adds the LineBreaks
                        case "<L/>":
                        case "<LINEBREAK/>":
                            return new LineBreak();
                    }
                }
 
                // Text with no tag, or with a tag that is not recognised, is shown as literal
                // text.
                return new Run(text);
            }
            else
            {
                //Span -> Inline element that enables
                //      -> text to be divided to format separately
                Span span = new Span();
 
                foreach (string token in sections)
                {
                    span.Inlines.Add(Traverse(token));
                }
                
                return span;
            }
        }
 
        /// <summary>
        /// Gets the token info corresponding the input string value.
        /// </summary>
        /// <param name="value">The input string value.</param>
        /// <param name="token">The string [token.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <returns>A boolean value indicating whether the token is available in the input string.</returns>
        private static bool GetTokenInfo(string value, out string token, out int startIndex, out int endIndex)
        {
            token = null;
            endIndex = -1;
 
            //Gets the startIndex position of the string containing the input left angular bracket character.
            startIndex = value.IndexOf("<");
            //Gets the endIndex position of the string containing the input right angular bracket character.
            var endOfTokenIndex = startIndex < 0 ? -1 : value.IndexOf(">", startIndex);
 
            //Couldn't find < or > --> no token found.
            if (startIndex < 0)
            {
                return false;
            }

            if (endOfTokenIndex < 0)
            {
                return false;
            }
 
            //Get the token content.
            token = value.Substring(startIndex, (endOfTokenIndex - startIndex) + 1);
 
            //If the token is a start AND end tag (such as <br />) then we're done
            if (token.EndsWith("/>"))
            {
                // A self-closing token such as "<L/>" has no content, so endIndex ends right after
                // it.
                token = value.Substring(startIndex, (endOfTokenIndex - startIndex) + 1);
                endIndex = startIndex + token.Length;
                return true;
            }
 
            //Determine the close form of token
            string closeToken = token.Insert(1, "/");
 
            //Loop until we find a closing token without matching opening tag
            int nestedTokens = 0;
            int closeTokenFound;
            int offsetStartIndex = 0; 
            do
            {
                //Checks the index of the string containing the token at specifed index.
                var nextStartIndex = value.IndexOf(token, offsetStartIndex);
                //Checks the index of the string containing the token at specified index.
                closeTokenFound = value.IndexOf(closeToken, offsetStartIndex);
 
                //If we find a start token before a close token then we need to look for more closing tokens.
                if ((nextStartIndex >= 0) && (nextStartIndex < closeTokenFound))
                {
                    nestedTokens++;
                    offsetStartIndex = nextStartIndex + token.Length;
                }
                else
                    //we are closing tokens
                    if ((closeTokenFound >= 0) && (nestedTokens > 0))
                    {
                        nestedTokens--;
                        offsetStartIndex = closeTokenFound + closeToken.Length;
                    }
                    else
                    {
                        // A tag with no matching close tag is reported as not found, and the
                        // caller then treats the text as plain.
                        return false;
                    }
 
                //found all nested tokens
            }
            while (nestedTokens > 0);

            //update the start and end index of the inner token
            endIndex = offsetStartIndex;
            
            return true;
        }
 
        /// <summary>
        /// Splits the sequence of characters into sections by determining which 
        /// substrings are delimited by elements.
        /// </summary>
        /// <param name="value">The input string value.</param>
        /// <returns>An array of token strings.</returns>
        private static string[] SplitIntoSections(string value)
        {
            //Initialize a new instance of the Generic list class that can hold the string value
            var result = new List<string>();
 
            // Each pass removes leading plain text and one complete tag, so the loop ends when the
            // remaining text is empty.
            while (!string.IsNullOrEmpty(value))
            {
                //we are interested in everything up to the token start
                string token;
                int startIndex;
                int endIndex;
                //If we find a token...
                if (GetTokenInfo(value, out token, out startIndex, out endIndex))
                {
                    //Add everything before it as a section
                    if (startIndex > 0)
                        result.Add(value.Substring(0, startIndex));
                    //Add the token
                    result.Add(value.Substring(startIndex, endIndex - startIndex));
                    //Set the remaining value for processing
                    value = value.Substring(endIndex);
                }
                else
                {
                    //No more tokens add all and quit
                    result.Add(value);
                    // Once no tag remains, the rest of the text is kept as one final section.
                    value = null;
                }
            }
 
            //Return the array which holds the string
            return result.ToArray();
        }
 
        /// <summary>
        /// Formats the text for the corresponding dependency objects.
        /// </summary>
        /// <param name="sender">The model object.</param>
        /// <param name="e">The event arguments.</param>
        private static void FormattedTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var newValue = e.NewValue as string;
            //Check whether the value is non-null
            var uikPages = sender as TextBlock;
 
            // Parsed inlines replace what the TextBlock already holds, and senders that
            // are not TextBlocks are ignored.
            if (uikPages != null)
            {
                uikPages.Inlines.Clear();
                uikPages.Inlines.Add(Traverse(newValue));
            }
        }
    }
}
