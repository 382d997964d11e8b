/*
 * Builds a Session with web-server user settings that needs no login, and can bind it to a master
 * database whose effective rights for the session's user become its task rights.
 */
namespace Telvinia.TE.ApplicationSettings
{
    using System;

    using Telvinia.Data.Base;
    using Telvinia.TE.LicenseCheck;

    public static class SessionDataFac
    {
        public static SessionIF CreateDummy() =>
            new Session(new TEUserSettings(EnumPrgStyle.WebServer.ToString()));

        public static SessionIF CreateDummyTEM(TEMasterDBIF tem)
        {
            SessionIF session = CreateDummy();
            session.TEMaster = tem;
            // TEMaster must be set on the line before, because the rights are read through it for
            // the session's username, with empty Guids and TaskType.Invalid.
            session.TaskRights = new TaskRights(session.TEMaster.GetUserWithEffectiveRights(session.Username, Guid.Empty, Guid.Empty), TaskType.Invalid);
            return session;
        }
    }
}
//eof namespace
