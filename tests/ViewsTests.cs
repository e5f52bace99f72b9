using System;
using System.Collections.Generic;
using PhotoMizer3.Images;
using Photomizer.People;
using ViewModels;
using Xunit;

namespace PhotoMizer3.Tests
{
    public class ViewsTests
    {
        [Fact]
        public void LoaderProgressFollowsTheCurrentImageAndCloseReachesTheWindow()
        {
            List<ImageViewModel> images = new List<ImageViewModel>();
            for (int i = 0; i < 4; i++)
                images.Add(new ImageViewModel { File = new Uri("file:///photos/" + i + ".jpg") });
            ImageLoadingViewModel vm = new ImageLoadingViewModel(images);
            Assert.Equal(4.0, vm.ProgressMax);
            vm.Current = vm.ImageViewModels[2];
            Assert.Equal(3.0, vm.Progress);
            Assert.Equal(new Uri("file:///photos/2.jpg").LocalPath, vm.CurrentFileName);

            object closed = null;
            vm.SetCloseHandler(sender => closed = sender);
            vm.Close();
            Assert.Same(vm, closed);
        }

        [Fact]
        public void ConversionProgressRestartsPerBatchAndKeepsWholePercents()
        {
            ConversionViewModel vm = new ConversionViewModel();
            List<string> changed = new List<string>();
            vm.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            vm.Progress = 12;
            vm.ImageViewModels = null;
            Assert.Equal(0.0, vm.Progress);
            Assert.Equal(100.0, vm.ProgressMax);
            Assert.Equal(100.0, vm.TotalMax);
            vm.Progress = 42.7;
            Assert.Equal(42.0, vm.Progress);
            Assert.Contains("Progress", changed);
        }
    }
}
