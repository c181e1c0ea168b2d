using System.ComponentModel;

namespace BELMETO.Models
{
    /// <summary>
    /// The shared background workers of the point cloud side. Each job sets its DoWork and
    /// Completed handler in the matching field, attaches both to the worker, and detaches them
    /// again in its completed handler, so the next job runs only its own handlers. The workers
    /// are fields because callers pass them on by reference.
    /// </summary>
    public static class WorkerPool
    {
        /// <summary>Loads and unloads octree nodes for the scenes.</summary>
        public static BackgroundWorker RenderWorker = NewWorker();

        /// <summary>Cuts live and chainage cross-sections out of the cloud.</summary>
        public static BackgroundWorker SectionWorker = NewWorker();

        /// <summary>Counts selections and runs the grid filter.</summary>
        public static BackgroundWorker FilterWorker = NewWorker();

        /// <summary>Writes exports (GPF and binary point files).</summary>
        public static BackgroundWorker ExportWorker = NewWorker();

        /// <summary>Loads a project (octree state) from disk.</summary>
        public static BackgroundWorker ProjectWorker = NewWorker();

        public static DoWorkEventHandler RenderWorkerDoWork;
        public static RunWorkerCompletedEventHandler RenderWorkerCompleted;
        public static DoWorkEventHandler SectionWorkerDoWork;
        public static RunWorkerCompletedEventHandler SectionWorkerCompleted;
        public static DoWorkEventHandler FilterWorkerDoWork;
        public static RunWorkerCompletedEventHandler FilterWorkerCompleted;
        public static DoWorkEventHandler ExportWorkerDoWork;
        public static RunWorkerCompletedEventHandler ExportWorkerCompleted;
        public static DoWorkEventHandler ProjectWorkerDoWork;
        public static RunWorkerCompletedEventHandler ProjectWorkerCompleted;

        /// <summary>
        /// Asks every busy worker to stop (used when the main window closes). Jobs see
        /// CancellationPending and end early; nothing waits for them here.
        /// </summary>
        public static void CancelWorkers()
        {
            foreach (var worker in new[] { RenderWorker, SectionWorker, FilterWorker, ExportWorker, ProjectWorker })
            {
                if (worker != null && worker.IsBusy && worker.WorkerSupportsCancellation)
                {
                    worker.CancelAsync();
                }
            }
        }

        private static BackgroundWorker NewWorker()
        {
            return new BackgroundWorker { WorkerSupportsCancellation = true, WorkerReportsProgress = true };
        }
    }
}
