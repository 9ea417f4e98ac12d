/*
 * Lists two diagnosis kinds; Cold comes first, so it is the default zero value.
 */
namespace frontend.Form
{
    public enum DiagnosisType
    {
        Cold,
        Heat
    }
}
