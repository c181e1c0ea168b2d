using System.ComponentModel;

namespace BELRORO.Controls
{
    /// <summary>
    /// The render worker as a scene reaches it. Every scene shares the one render worker of
    /// BELMETO.Models.WorkerPool, so a job started by one scene cancels another's.
    /// </summary>
    public class SceneWorkers
    {
        public BackgroundWorker RenderWorker => BELMETO.Models.WorkerPool.RenderWorker;

        public DoWorkEventHandler RenderWorkerDoWork
        {
            get => BELMETO.Models.WorkerPool.RenderWorkerDoWork;
            set => BELMETO.Models.WorkerPool.RenderWorkerDoWork = value;
        }

        public RunWorkerCompletedEventHandler RenderWorkerCompleted
        {
            get => BELMETO.Models.WorkerPool.RenderWorkerCompleted;
            set => BELMETO.Models.WorkerPool.RenderWorkerCompleted = value;
        }
    }
}
