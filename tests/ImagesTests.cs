using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using PhotoMizer3.Images;
using PhotoMizer3.ViewModel;
using Xunit;
using PhotoMizer3.Main;

namespace PhotoMizer3.Tests
{
    // The image list's constructor creates the COM engine and the loaders need WPF's dispatcher: the objects are built without
    // their constructors. The drop's and the command line's image patterns and relative folders are computed inline in
    // MainWindow_Drop and App.OpenArguments (WPF types), and LoadDirectory's in a folder dialog: they can't run here.
    public class ImagesTests
    {
        private static T New<T>() { return (T)RuntimeHelpers.GetUninitializedObject(typeof(T)); }

        private static ImagesViewModel NewList(params ImageViewModel[] items)
        {
            ImagesViewModel images = New<ImagesViewModel>();
            images.Images = new ObservableCollection<ImageViewModel>(items);
            return images;
        }

        [Fact]
        public void ExtractionFillsTheListAndReachesTheMainViewModelsHandlers()
        {
            ImagesViewModel images = NewList();
            List<string> log = new List<string>();
            // hooked as the main view model hooks OnImagesLoading, OnImageLoadProgress and OnImagesLoaded
            images.AddItemListHandler((s, l) => log.Add("loading " + l.Count));
            images.RequestToAnalyse += (s, image, progress) => log.Add("progress " + progress);
            images.ImagesLoaded += (s, l) => log.Add("loaded " + l.Count);

            List<ImageViewModel> items = new List<ImageViewModel>
            {
                new ImageViewModel { File = new Uri("file:///photos/a.jpg") },
                new ImageViewModel { File = new Uri("file:///photos/sub/b.png") },
            };
            MultiImageInfoExtractor extractor = New<MultiImageInfoExtractor>();
            typeof(MultiImageInfoExtractor).GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(extractor, images);
            typeof(MultiImageInfoExtractor).GetField("items", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(extractor, items);
            void Raise(string handler, params object[] args) => typeof(MultiImageInfoExtractor)
                .GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(extractor, args);

            Raise("OnExtractionStarted", extractor);
            Raise("OnMetadataExtracted", extractor, items[0].File, null);
            Raise("OnMetadataExtracted", extractor, items[1].File, null);
            Raise("OnExtractionCompleted", extractor);

            Assert.Equal(items, images.Images);
            Assert.Equal(new[] { "loading 2", "progress 50", "progress 100", "loaded 2" }, log);
        }

        [Fact]
        public void CheckAllUncheckAllAndRemoveAllWorkOnTheListsImages()
        {
            ImagesViewModel images = NewList(new ImageViewModel(),
                new ImageViewModel { IsChecked = true }, new ImageViewModel());
            MainViewModel main = New<MainViewModel>();
            typeof(MainViewModel).GetProperty("ImagesViewModel").SetValue(main, images);
            FieldInfo mainVM = typeof(MainViewModel).GetField("mainVM", BindingFlags.Static | BindingFlags.NonPublic);
            mainVM.SetValue(null, main);
            try
            {
                ConvertViewModel convert = New<ConvertViewModel>();
                convert.CheckAllCommand.Execute(null);
                Assert.All(images.Images, image => Assert.True(image.IsChecked));
                convert.UncheckAllCommand.Execute(null);
                Assert.All(images.Images, image => Assert.False(image.IsChecked));
                convert.RemoveAllItemsCommand.Execute(null);
                Assert.Empty(images.Images);
            }
            finally
            {
                mainVM.SetValue(null, null);
            }
        }
    }
}
