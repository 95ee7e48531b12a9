using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Xml.Schema;

using Quaretix.Win32API;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ResourceManager;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Abstraktní bázová třída prováděcích objektů.
    /// </summary>
    public abstract class Executor_Base : ProcessingObject
    {
        #region Fields
        /// <summary>
        /// Parametry potřebné pro běh operace prováděcího objektu.
        /// </summary>
        protected ExecutorRunParams _RunParams;

        /// <summary>
        /// Výměnná data.
        /// </summary>
        protected InterchangeData _InterchangeData;

        /// <summary>
        /// Výchozí ovladací prvek prováděcího objektu. Akceptuje se i null hodnota.
        /// </summary>
        protected Control _Control;

        /// <summary>
        /// Byl úspně aktivován?
        /// </summary>
        protected bool _Activated = false;

        /// <summary>
        /// Byl úspěšně vytvorven?
        /// </summary>
        protected bool _Created = false;

        /// <summary>
        /// Byl initialize spěšně?
        /// </summary>
        protected bool _InitializeResult;

        /// <summary>
        /// Byl run úspěšně proveden?
        /// </summary>
        protected EntityProcessingResult _RunResult;

        /// <summary>
        /// Názvy pro všechny soubory
        /// </summary>
        protected ExchangeFileNames _FileNames;

        /// <summary>
        /// Nastavení synchronizace 
        /// </summary>
        protected DataExchangeSettings _Settings;

        /// <summary>
        /// Parametry synchronizace
        /// </summary>
        protected ExchangeParams _Params;

        /// <summary>
        /// Potlačí zobrazení chybové hlášky, pokud ji nastaví prováděcí objekt.
        /// </summary>
        public bool SuppressErrorMessage;

        #endregion

        /// <summary>
        /// Instance prováděcího objektu
        /// </summary>
        /// <param name="FileNames"></param>
        /// <param name="Settings"></param>
        /// <param name="Params"></param>
        public Executor_Base(ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params)
        {
            _Settings = Settings;
            _Params = Params;
            _FileNames = FileNames;
        }


        /// <summary>
        /// Vytvoří ovládací prvek prováděcího objektu. 
        /// </summary>
        /// <param name="ParentControl"></param>
        public void Create(Control ParentControl)
        {
            if (!_Created)
            {
                // Invoke blocks until the control is created on the thread that owns
                // ParentControl. Calling Create again after success does nothing.
                ParentControl.Invoke(new EventHandler(Create_Invoked));
            }
        }

        /// <summary>
        /// Privátní varianta metody Create voaná bezpečně ze thred managera.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Args"></param>
        protected virtual void Create_Invoked(object Sender, EventArgs Args)
        {
            // Overrides must call base so that _Created becomes true. Without it, Activate and
            // Initialize do nothing and RunExecutor returns ERROR.
            _Created = true;
        }


        /// <summary>
        /// Aktivuje prováděcí objekt na dané grid.
        /// </summary>
        /// <param name="ParentControl"></param>
        public void Activate(Control ParentControl)
        {
            // Activation requires prior creation and is skipped when the executor is already
            // shown.
            if (_Created && !_Activated)
            {
                ParentControl.Invoke(new EventHandler<ParentControl_EventArgs>(Activate_Invoked), this, new ParentControl_EventArgs(ParentControl));
            }
        }


        /// <summary>
        /// Privátní varianta metody Activate voaná bezpečně ze thred managera.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Args"></param>
        protected virtual void Activate_Invoked(object Sender, ParentControl_EventArgs Args)
        {
            // An executor without a control still counts as activated.
            if (_Control != null)
            {
                Args.ParentControl.Controls.Add(_Control);
                _Control.Dock = DockStyle.Fill;
            }
            _Activated = true;
        }


        /// <summary>
        /// Inicializace prováděcího objektu pro danou gridu.
        /// </summary>
        /// <param name="ParentControl"></param>
        /// <param name="Params"></param>
        public bool Initialize(Control ParentControl, ExecutorInitParams Params)
        {
            // Reset first, so an executor that was never created reports false rather than an
            // earlier result.
            _InitializeResult = false;
            if (_Created)
            {
                InitParams_EventArgs Args = new InitParams_EventArgs(Params);
                // Invoke is synchronous, so Args is fully filled in by Initialize_Invoked when it
                // is read below.
                ParentControl.Invoke(new EventHandler<InitParams_EventArgs>(Initialize_Invoked), this, Args);
                if (Args.SuppressErrorMessage)
                {
                    // Only a true value is copied; false never clears an earlier suppress request.
                    SuppressErrorMessage = Args.SuppressErrorMessage;
                }
            }
            return _InitializeResult;
        }

        /// <summary>
        /// Privátní varianta metody Initialize voaná bezpečně ze thred managera.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Args"></param>
        protected virtual void Initialize_Invoked(object Sender, InitParams_EventArgs Args)
        {
        }


        /// <summary>
        /// Zda se provádí ve threadu managera.
        /// </summary>
        protected virtual bool RunInvoked
        {
            // False runs Run on the calling thread. An override returning true runs it on the
            // parent control's thread instead.
            get { return false; }
        }

        /// <summary>
        /// Spusť daný prováděcí objekt.
        /// </summary>
        public EntityProcessingResult RunExecutor(Control ParentControl, ExecutorRunParams Params, InterchangeData InterchangeData)
        {
            // An executor that was never created returns ERROR without running.
            if (_Created)
            {
                _RunParams = Params;
                _InterchangeData = InterchangeData;
                if (RunInvoked)
                {
                    ParentControl.Invoke(new EventHandler(Run_Invoked));
                }
                else
                {
                    Run_NonInvoked(this, EventArgs.Empty);
                }
                // _RunResult is already set here, because both Invoke and the direct call finish
                // Run before returning.
                return _RunResult;
            }
            return EntityProcessingResult.ERROR;
        }


        /// <summary>
        /// Varianta metody Run volaná přímo v aktuálním vlákně.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Args"></param>
        protected virtual void Run_NonInvoked(object Sender, EventArgs Args)
        {
            _RunResult = Run();
        }


        /// <summary>
        /// Privátní varianta metody Run(), kde jeli to neprofační volaná bezpečně ze threadu managera.
        /// "_Control" ovládací prvek objektu se nacházi ve threadu managera. 
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Args"></param>
        protected virtual void Run_Invoked(object Sender, EventArgs Args)
        {
            _RunResult = Run();
        }


        /// <summary>
        /// Deaktivuje prováděcí objekt.
        /// </summary>
        /// <param name="ParentControl"></param>
        public void Deactivate(Control ParentControl)
        {
            // Does nothing when the executor is not shown.
            if (_Activated)
            {
                ParentControl.Invoke(new EventHandler<ParentControl_EventArgs>(Deactivate_Invoked), this, new ParentControl_EventArgs(ParentControl));
            }
        }


        protected override void EvaluateResults()
        {
        }

        /// <summary>
        /// Privátní varianta metody Deactivate voaná bezpečně ze thred managera.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Args"></param>
        protected virtual void Deactivate_Invoked(object Sender, ParentControl_EventArgs Args)
        {
            if (_Control != null)
            {
                // The control is only detached, not disposed, so the executor can be activated
                // again.
                Args.ParentControl.Controls.Remove(_Control);
            }
            _Activated = false;
        }

        /// <summary>
        /// Odebere prováděcí objekt.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Třída pro eventy vytvořené k metodám Create a Activate pro zadaný controler.
        /// </summary>
        protected class ParentControl_EventArgs : EventArgs
        {
            public Control ParentControl;

            /// <summary>
            /// Instance třídy 
            /// </summary>
            /// <param name="ParentControl"></param>
            public ParentControl_EventArgs(Control ParentControl)
            {
                this.ParentControl = ParentControl;
            }
        }


        /// <summary>
        /// Třída pro eventy vytvořené k inicializaci parametrů INIT.
        /// </summary>
        protected class InitParams_EventArgs : EventArgs
        {
            /// <summary>
            /// Inicializační parametry.
            /// </summary>
            public ExecutorInitParams InitParams;

            /// <summary>
            /// Volajícímu lze nastavit zda chce potlačit chybové hlášení jehož zobrazení může zajistit proběhlá inicializace.
            /// </summary>
            public bool SuppressErrorMessage;

            /// <summary>
            /// Instance třídy 
            /// </summary>
            /// <param name="InitParams"></param>
            public InitParams_EventArgs(ExecutorInitParams InitParams)
            {
                this.InitParams = InitParams;
            }
        }

    }
}
