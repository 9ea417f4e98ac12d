/*
 * Empty view model with a parameterless constructor that holds no state.
 */
namespace frontend.Form.Monitor.ViewModel
{
    public class FormParameterCurveViewModel
    {
        public FormParameterCurveViewModel()
        {
        }
    }
}
