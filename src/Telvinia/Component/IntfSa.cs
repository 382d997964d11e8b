/*
 * Declares the delegates and interfaces through which the component reaches dialogs, progress
 * display, logging, observer notification and file mapping without depending on their
 * implementations. A notification is tagged with a WindowInfo kind and free-form object data.
 * Progress goes either to a PrgSinkIF or through a PrgUIAggregateIF that hands out one
 * PrgUISingleIF per index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
namespace Telvinia.Component
{
    public delegate void ErrorLogHandler(DateTime time, string computer, string user, string version, string message);
    public delegate void DataChangedHandler(int headerid, string columnname);
    public delegate void DataSourceWarningHandler(string textid);
    /// <summary>
    /// Async2 returns the BackgroundWorker completion type, so callers read the outcome from its
    /// Result, Error and Cancelled members.
    /// </summary>
    public interface AsyncIF
    {
        //filled by subclasses:
        RunWorkerCompletedEventArgs Async2(asyncTask a);
        FormStack fs { get; }
        asyncTask at { get; }
    }
    public interface CharSinkIF2:IDisposable{
        void Append(string s);
        void Append(char s);
    }
    /// <summary>
    /// Notify's kind and params data match the last two parameters of IObserver.Update, which adds
    /// a leading name string.
    /// </summary>
    public interface ISubject
    {
        void AddObs(IObserver ob);
        void Remove(IObserver ob);
        void Notify(WindowInfo type, params object[] data);
    }
    public interface IObserver
    {
        void Update(string name,  WindowInfo type, params object[] data);
    }
    public interface IProcTap
    {
        event WndProcHandler WndProcEv;
        bool suppressProc { get; set; }
    }
    public delegate void MSgBoxFeedback(string t, string m, LogLvl ll);
    public delegate void MSgBoxFeedbackWithSwitch(string t, string m, bool showMB);
    /// <summary>
    /// Dialogs and progress runners are exposed as delegate-valued properties and are called
    /// directly. For example, msgYN takes two strings and returns a bool, and msgOKErr takes two
    /// strings, a bool and two ErrLvl values.
    /// </summary>
    public interface UIMsgBoxFeedBackIF
    {
        void myInv(Action a);
        string OpenFile(bool useKey, FileExtEnum ext);
        TEMessageBoxIF msgs { get; }
        /// <summary>
        /// RunWithProgress takes an action and a flag and returns a bool. RunWithProgress2 runs a
        /// function and returns an ActionErrors, and RunWithProgress3 takes only the action.
        /// </summary>
        Func<Action, bool, bool> RunWithProgress { get; }
        Func<Func<ActionErrors>, ActionErrors> RunWithProgress2 { get; }
        Func<Action, bool> RunWithProgress3 { get; }
        Action<string, string,  bool,  ErrLvl, ErrLvl> msgOKErr { get; }
        Action<string, string,  bool,  LogLvl> msgOKLog { get; }
        Func<string, string, bool> msgYN { get; }
    }
    public interface TEMessageBoxIF // have data structe, but do UI stuff itself
    {
        void Invoke(Action a);
        void Invoke(Action a, object o);
        string Version { get; }
        //TE Main form
        object Main { get; }
        void ShowError(string textid, params object[] p);
        void ShowInfoW(object win, string id, params object[] p);
        void ShowInfo(string id, params object[] p);
        void ShowWarning(string id, params object[] p);
        bool ShowYesNo(string hd, string id, params object[] p);
        /// <summary>
        /// show a "Yes, No, Cancel" popup,
        /// </summary>
        /// <param name="id"></param> resource identifier for the text shown in the popup
        /// <param name="p"></param> additional parameter, inserted into the text as "{0}", "{1}", ...
        /// <returns></returns> 
        DiaRes ShowYesNoCancel(string hd, string id, params object[] p);
        DiaRes ShowYesNoCancelNoAsDefault(string hd, string id, params object[] p);
        bool ShowYesNoNoAsDefault(string hd, string id, params object[] p);
        void ShowStacktrace(Exception x);
    }
    /// <summary>
    /// Extends IEQer&lt;T&gt; only by a read-only asc flag.
    /// </summary>
    public interface BelnerenAbsInvertible<T> : IEQer<T>
    {
        bool asc { get; }
    }
    /// <summary>
    /// exists tests a string, getExisting lists strings, and Cre builds a T from a string.
    /// </summary>
    public interface CreationFacIF<T>
    {
        bool exists(string s);
        List<string> getExisting();
        T Cre(string s);
    }
    public interface ResultIF
    {
        ResultEnum res { get; }
    }
    public interface StringMetric
    {
        int go(string s);
    }
    public interface LoggerIF
    {
        LogLvl level { get; }
        string file { get; }

        void logProgSlow(int i);
        void logProgMed(int i);
        void logProgFast(int i);
        void logProgDone();
        void logProcData();
        void logRemData(string fn);
        void logLocalParaRaw(string[] args);
        void setFile(string fn);
        void logReadData(string fn);
        void logWritData(string fn);
        /// <summary>
        /// The logLocal, logRemote and logBoth families share one shape: either a message with a
        /// LogLvl, an int and a bool, or an Exception on its own.
        /// </summary>
        void logLocal(String s, LogLvl ll, int i, bool b);
        void logLocal(Exception x);
        void logRemote(String msg, LogLvl ll, int tabsI, bool addNL);
        void logRemote(Exception x);
        void logLocalParaMatched(Dictionary<string, string> cmds);
        void logBoth(String s, LogLvl ll, int i, bool b);
        void logBoth(Exception x);
        void logFindActions();
    }
    public interface  PrgSinkIF
    {
        /// <summary>
        /// Max is read-only, so through this interface only Reset can change the upper bound, while
        /// Index can also be written directly.
        /// </summary>
        void Reset(String msg,bool cancel, int max);
        void Reset(String msg,  int max);
        int Max { get; }
        int Index { get; set; }
        void SetTxt(String s);
        bool CancellationPending { get; }
        ActionErrors Log { get; set; }
    }
    public interface PrgUISingleIF
    {
        void UpdPrg(PrgUpdate prgUpd);
        void ResetPrg(PrgReset prgReset);
    }
    public interface PrgUIAggregateIF
    { 
        bool Cancelled { get; }
        void Rem();
        /// <summary>
        /// Returns the per-index progress receiver that then gets UpdPrg and ResetPrg calls.
        /// </summary>
        PrgUISingleIF Add(int index);
        void UpdWarn(String msg);
        void UpdFin(String msg);
        void UpdErr(String msg);
    }
    public interface ProjektFilesIF
    {
        List<FileInfo> getFilesIn();
        List<FileInfo> getFilesOut();
        List<FilePairIO> getFilePairs();
    }
    public interface FileMapperIF
    {
        string map(string s);
        List<string> map(List<string> s);
        FileMapperIF invert();
    }
    public interface CvIF<I,E>{
        E Vice(I d);
        I Vers(E d);
    }
    public interface FileXFormerIF{
        string xform(string s);
        FileInfo xform(FileInfo s);
        FileInfo xform(string fldi,string fldo, FileInfo s);
    }
    public interface FileAggregatorIF
    {
        FileAggregat FileToFileGrp(FileInfo fn);
        string CacheKey { get; }
    }
}
