/*
 * Invalid is 0 and is the default. The implicit values run up to Revision at 6, then
 * PreTranslation is fixed at 7 and ReadOnly at 999.
 */
namespace Telvinia.Data.Base
{
    public enum TaskType
    {
        Invalid,
        Preparation,
        TerminologyCreation,
        TerminologyTranslation,
        Translation,

        Correction,
        Revision,
        PreTranslation = 7,

        ReadOnly = 999,
    }
}
