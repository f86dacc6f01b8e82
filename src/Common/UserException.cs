/*
 * An exception carrying a user-facing message; INIStore and its records throw it.
 */
using System;

namespace lorrevia.com
{
    //利用者に返すエラー
    public class UserException : Exception
    {
        public UserException(string inMessage) : base(inMessage)
        {
        }
    }
}
