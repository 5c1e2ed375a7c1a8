// STAND-IN for the vendor's online feedback service. There is no vendor server here: the window
// says so and sends nothing.
namespace RenmeRen.Windows.UI
{
    public static class Feedback
    {
        public static void SendFeedbackDialog(string product, int version)
        {
            System.Windows.MessageBox.Show("The feedback service of " + product + " is not available.", product);
        }
    }
}
