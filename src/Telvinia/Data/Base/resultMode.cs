using System;

namespace Telvinia.Data.Base
{
    [Flags]
    public enum resultMode
    {
        deliver = 1,    //only deliver it.
        save    = 2,    //add-up to statistic base. (counting help).
    }
}
