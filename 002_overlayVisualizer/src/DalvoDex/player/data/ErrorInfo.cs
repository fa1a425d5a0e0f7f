/*
 * Keeps one shared error code and message. Callers set them with setErrorInfo, read them through
 * the properties, and reset them to code 0 and an empty message with ClearError.
 */
using System;

namespace DalvoDex.player.data
{
    public sealed class ErrorInfo
    {
        private int errorcode;
        private String errormessage;
        /// <summary>
        /// The instance is created once by this static initializer, and the private constructor
        /// prevents any other instance.
        /// </summary>
        private static ErrorInfo instance = new ErrorInfo();
        public static ErrorInfo Instance { get
            {
                return instance;
            }   
        }

        private ErrorInfo()
        {
            errorcode = 0;
            errormessage = "";
        }

        public void ClearError()
        {
            errorcode = 0;
            errormessage = "";
        }

        public void setErrorInfo(int code, String errormsg)
        {
            // Replaces any earlier error instead of keeping it.
            errorcode = code;
            errormessage = errormsg;
        }

        public int ErrorCode{get{return errorcode;}}

        public String ErrorMessage{get{return errormessage;}}


    }


}
