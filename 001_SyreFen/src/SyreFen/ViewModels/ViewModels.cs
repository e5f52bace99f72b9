namespace SyreFen.ViewModels
{
    class ViewModels
    {
        /// <summary>
        /// statischer Wrapper zu EMApplicationViewModel.Instance
        /// </summary>
        public static object MainViewModel
        {
            get { return PhotoMizer3.Main.MainViewModel.MainVM; }
        }
    }
}
