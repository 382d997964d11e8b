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

        ReadOnly = 999,
    }
}
