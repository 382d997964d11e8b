/*
 * Carries the outcome of an operation as a status, an optional message and a typed payload;
 * ResultCV and ResultFileAccess are FileInfo results that differ only in their constructors.
 */
namespace Telvinia.Component
{
    public enum ResultEnum {Success, Abort, ErrorAbort}

    public interface ResultIF
    {
        ResultEnum res { get; }
    }

    public class Result<T> : ResultIF
    {
        public T Item {get;set;}
        public ResultEnum res {get;set;}

        /// <summary>
        /// Message is always overwritten, so calling this without text sets it to null and drops
        /// any earlier error text.
        /// </summary>
        public void SetSuccess(string s = null) { this.res = ResultEnum.Success; this.Message = s; }
        public void SetError(string s) { this.res = ResultEnum.ErrorAbort; this.Message = s; }

        public string Message { get; set; }

    }

    public class ResultCV : Result<System.IO.FileInfo>
    {
        public ResultCV(System.IO.FileInfo f) { this.Item = f; }
    }

    public class ResultFileAccess : Result<System.IO.FileInfo>
    {
        public ResultFileAccess() { }
    }

}
