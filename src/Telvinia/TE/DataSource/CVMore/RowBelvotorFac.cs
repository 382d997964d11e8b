/*
 * Declares an empty class with no members.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
namespace Telvinia.TE.DataSource.CVMore {
    public class RowBelvotorFac {


        }
	}
