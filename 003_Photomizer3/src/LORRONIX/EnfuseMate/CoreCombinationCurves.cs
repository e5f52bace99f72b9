/*
 * Runs a processing batch on one image and then opens the first file it wrote. Execute picks the
 * current image, or else the first selected one, and makes sure the output subfolder exists. It
 * then attaches fifteen handlers to ImagesViewModel's batch and job events and calls StartBatches.
 * The job-prepare handler rewrites each output path with a timestamp and records it in the shared
 * string list. The job-complete handler opens the first recorded path and clears the list; both it
 * and the job-stop handler detach every handler again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using LORRONIX.EnfuseMate.ViewModels;

namespace LORRONIX.EnfuseMate {
    internal partial class CombinationCurves : Core {

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Execute(object e) {
            IList<BatchVM> i;
            string batchFolder;
            IEnumerator<BatchVM> batchEnt;

            // With no images at all, it returns before any handler is attached or any folder is
            // created.
            if (ImagesViewModel.Images.Count <= 0)
                return;

            i = new List<BatchVM>();

            // The current image takes priority. Otherwise the loop below adds only the first image
            // whose Src_IsSelected is true and stops there. If there is no current image and none
            // is selected, i stays empty and is still passed to StartBatches.
            if (ImagesViewModel.CurrentImage != null) {
                i.Add(ImagesViewModel.CurrentImage);
            }
            else {
                batchEnt = ImagesViewModel.Images.GetEnumerator();
                try {
                    while (batchEnt.MoveNext()) {
                        BatchVM x = batchEnt.Current;
                        if (!x.Src_IsSelected)
                            continue;

                        i.Add(x);
                        break;
                    }
                }
                finally {
                    // Disposing the enumerator in finally releases it even when MoveNext or the
                    // body throws, which is what a foreach would do.
                    if (batchEnt != null)
                        batchEnt.Dispose();
                }
            }

            // Output goes into a named subfolder of AppProcessOutputFolder. CreateDirectory runs
            // only when that subfolder is missing.
            batchFolder = Path.Combine(AppFolders.AppProcessOutputFolder, GetString(6940));
            if (!Directory.Exists(batchFolder))
                Directory.CreateDirectory(batchFolder);

            // The handlers are attached before StartBatches so that callbacks raised early in the
            // run are not missed. They are detached in ImagesViewModel_CbackJobStop or
            // ImagesViewModel_CbackJobComplete. Calling Execute again before either of those fires
            // adds every handler a second time.
            ImagesViewModel.CbackBatchPrepare += ExecuteImagesViewModel_CbackBatchPrepare;
            ImagesViewModel.CbackBatchStart += ExecuteImagesViewModel_CbackBatchStart;
            ImagesViewModel.CbackBatchStop += ExecuteImagesViewModel_CbackBatchStop;
            ImagesViewModel.CbackBatchResult += ExecuteImagesViewModel_CbackBatchResult;
            ImagesViewModel.CbackBatchFrameComplete += ExecuteImagesViewModel_CbackBatchFrameComplete;
            ImagesViewModel.CbackBatchProgress += ExecuteImagesViewModel_CbackBatchProgress;
            ImagesViewModel.CbackBatchFrameProgress += ExecuteImagesViewModel_CbackBatchFrameProgress;
            ImagesViewModel.CbackBatchComplete += ExecuteImagesViewModel_CbackBatchComplete;
            ImagesViewModel.CbackJobPrepare += ImagesViewModel_CbackJobPrepare;
            ImagesViewModel.CbackJobStop += ImagesViewModel_CbackJobStop;
            ImagesViewModel.CbackJobResult += ImagesViewModel_CbackJobResult;
            ImagesViewModel.CbackJobFrameComplete += ImagesViewModel_CbackJobFrameComplete;
            ImagesViewModel.CbackJobProgress += ImagesViewModel_CbackJobProgress;
            ImagesViewModel.CbackJobFrameProgress += ImagesViewModel_CbackJobFrameProgress;
            ImagesViewModel.CbackJobComplete += ImagesViewModel_CbackJobComplete;

            ImagesViewModel.StartBatches(i, batchFolder);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanExecute(object e) {
            // Enabled exactly when ImagesViewModel's ProcessCommand reports it can run with the
            // same parameter.
            return ImagesViewModel.ProcessCommand.CanExecute(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImagesViewModel_CbackJobComplete(object e, IP2ViewModel.IP2BatchType i, IList<BatchVM> o) {
            // Only element 0, the first path recorded by ImagesViewModel_CbackJobPrepare, is
            // opened, even if the job produced several outputs. FileName starts empty, so +=
            // leaves it equal to that path.
            if (LDFMONKPDNLBMKMPJEJBCOGNODGDPIJIBGIL != null && LDFMONKPDNLBMKMPJEJBCOGNODGDPIJIBGIL.Count > 0) {
                Process p = new Process();

                p.StartInfo.FileName += LDFMONKPDNLBMKMPJEJBCOGNODGDPIJIBGIL[0];
                p.StartInfo.Verb = StringTable.Get(6966);

                p.Start();
            }

            // Resetting the field to null makes the next run's prepare handler start a fresh list.
            LDFMONKPDNLBMKMPJEJBCOGNODGDPIJIBGIL = null;

            // Detaches the same fifteen handlers Execute attached, so later batches started
            // elsewhere do not reach this object.
            ImagesViewModel.CbackBatchPrepare -= ExecuteImagesViewModel_CbackBatchPrepare;
            ImagesViewModel.CbackBatchStart -= ExecuteImagesViewModel_CbackBatchStart;
            ImagesViewModel.CbackBatchStop -= ExecuteImagesViewModel_CbackBatchStop;
            ImagesViewModel.CbackBatchResult -= ExecuteImagesViewModel_CbackBatchResult;
            ImagesViewModel.CbackBatchFrameComplete -= ExecuteImagesViewModel_CbackBatchFrameComplete;
            ImagesViewModel.CbackBatchProgress -= ExecuteImagesViewModel_CbackBatchProgress;
            ImagesViewModel.CbackBatchFrameProgress -= ExecuteImagesViewModel_CbackBatchFrameProgress;
            ImagesViewModel.CbackBatchComplete -= ExecuteImagesViewModel_CbackBatchComplete;
            ImagesViewModel.CbackJobPrepare -= ImagesViewModel_CbackJobPrepare;
            ImagesViewModel.CbackJobStop -= ImagesViewModel_CbackJobStop;
            ImagesViewModel.CbackJobResult -= ImagesViewModel_CbackJobResult;
            ImagesViewModel.CbackJobFrameComplete -= ImagesViewModel_CbackJobFrameComplete;
            ImagesViewModel.CbackJobProgress -= ImagesViewModel_CbackJobProgress;
            ImagesViewModel.CbackJobFrameProgress -= ImagesViewModel_CbackJobFrameProgress;
            ImagesViewModel.CbackJobComplete -= ImagesViewModel_CbackJobComplete;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImagesViewModel_CbackJobFrameProgress(object e, IP2ViewModel.IP2BatchType i, IList<BatchVM> o, BatchVM s, float x) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImagesViewModel_CbackJobProgress(object e, IP2ViewModel.IP2BatchType i, IList<BatchVM> o, float s) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImagesViewModel_CbackJobFrameComplete(object e, IP2ViewModel.IP2BatchType i, IList<BatchVM> o, BatchVM s, Uri x) { }

        /// <summary>
        /// Returns true for every result without inspecting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ImagesViewModel_CbackJobResult(object e, IP2ViewModel.IP2BatchType i, IList<BatchVM> o, BatchVM s, IP2BatchResult x, SafeDispatcher y = null) => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImagesViewModel_CbackJobStop(object e, IP2ViewModel.IP2BatchType i, IList<BatchVM> o) {
            // Unlike the completion handler, this opens nothing and leaves the recorded path list
            // as it is. Paths from a stopped run therefore stay at the front of that list for the
            // next run.
            ImagesViewModel.CbackBatchPrepare -= ExecuteImagesViewModel_CbackBatchPrepare;
            ImagesViewModel.CbackBatchStart -= ExecuteImagesViewModel_CbackBatchStart;
            ImagesViewModel.CbackBatchStop -= ExecuteImagesViewModel_CbackBatchStop;
            ImagesViewModel.CbackBatchResult -= ExecuteImagesViewModel_CbackBatchResult;
            ImagesViewModel.CbackBatchFrameComplete -= ExecuteImagesViewModel_CbackBatchFrameComplete;
            ImagesViewModel.CbackBatchProgress -= ExecuteImagesViewModel_CbackBatchProgress;
            ImagesViewModel.CbackBatchFrameProgress -= ExecuteImagesViewModel_CbackBatchFrameProgress;
            ImagesViewModel.CbackBatchComplete -= ExecuteImagesViewModel_CbackBatchComplete;
            ImagesViewModel.CbackJobPrepare -= ImagesViewModel_CbackJobPrepare;
            ImagesViewModel.CbackJobStop -= ImagesViewModel_CbackJobStop;
            ImagesViewModel.CbackJobResult -= ImagesViewModel_CbackJobResult;
            ImagesViewModel.CbackJobFrameComplete -= ImagesViewModel_CbackJobFrameComplete;
            ImagesViewModel.CbackJobProgress -= ImagesViewModel_CbackJobProgress;
            ImagesViewModel.CbackJobFrameProgress -= ImagesViewModel_CbackJobFrameProgress;
            ImagesViewModel.CbackJobComplete -= ImagesViewModel_CbackJobComplete;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ImagesViewModel_CbackJobPrepare(object e, IList<BatchVM> i, BatchVM o, ref IFrameJob s, ref Uri x, ref ImageFileFormat y) {
            // The new path is the proposed output's local path, then table string 6980, the
            // current time formatted with pattern 1906, table string 4540 and the target format
            // string. The timestamp keeps repeated runs on the same image from reusing one name.
            String uriStr = (x.LocalPath + StringTable.Get(6980) + DateTime.Now.ToString(StringTable.Get(1906)) + StringTable.Get(4540) + ImagesViewModel.TargetFileFormatString);

            // The list is created lazily on the first prepared frame of a run, because the
            // completion handler sets it to null.
            if (LDFMONKPDNLBMKMPJEJBCOGNODGDPIJIBGIL == null) {
                LDFMONKPDNLBMKMPJEJBCOGNODGDPIJIBGIL = new List<string>();
            }

            LDFMONKPDNLBMKMPJEJBCOGNODGDPIJIBGIL.Add(uriStr);
            // Because x is a ref parameter, the caller receives the rewritten Uri. The Uri
            // constructor throws if the built string cannot be parsed.
            x = new Uri(uriStr);
            return true;
        }
    }
}
