/*
 * Runs asynchronous work on behalf of an activity and sends the outcome to one of three callbacks:
 * success, fail when the checker rejects the result, or error when the work throws or there is no
 * internet. TaskBuilder gathers the callbacks and alert flags, and Build creates the executor. Run
 * starts the work and returns a CancellationTokenSource. Cancelling it does not stop the work. It
 * only stops the success or fail callback from running once the work finishes, while exceptions
 * still reach the error path. When an alert flag is set, the activity shows an alert with
 * localized text from the "Shared" namespace.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Belnenor.Android.Extensions;
using Belnenor.Android.Views;
using Belnenor.Common;
using MvvmCross.Localization;

namespace Belnenor.Android.General.TaskExecutor
{
    /**
     * Task Executor for android ui thread
     */
    public class UITaskExecutor<T>
    {
        private BaseActivity activity;
        private Func<Task<T>> task;
        private Predicate<T> checker;
        private Action success;
        private Action fail;
        private Action error;
        private bool failAlert;
        private bool errorAlert;
        private ILogger logger;
        private readonly IInternetHandler internetHandler;
        private readonly IMvxLanguageBinder languageBinder;

        /// <summary>
        /// The logger and internet handler are resolved from IoCWrapper here, so
        /// IoCWrapper.Initialize must already have run.
        /// </summary>
        public UITaskExecutor(BaseActivity activity, Func<Task<T>> task, Predicate<T> checker, Action success, Action fail, Action error, bool failAlert, bool errorAlert)
        {
            this.activity = activity;
            this.task = task;
            this.checker = checker;
            this.success = success;
            this.fail = fail;
            this.error = error;
            this.failAlert = failAlert;
            this.errorAlert = errorAlert;
            this.logger = IoCWrapper.Resolve<ILogger>();
            this.internetHandler = IoCWrapper.Resolve<IInternetHandler>();
            this.languageBinder = new MvxLanguageBinder(string.Empty, "Shared");
        }

        // Start the task and return a cancellation token
        public CancellationTokenSource Run()
        {
            CancellationTokenSource tokenSource = new CancellationTokenSource();
            // This call is not awaited. The work runs synchronously up to its first await, then
            // Run returns the source, so exceptions are only handled inside RunWithToken.
            RunWithToken(tokenSource.Token);
            return tokenSource;
        }

        // Async task with cancellation option
        private async Task RunWithToken(CancellationToken cancellationToken)
        {
            // Connectivity is checked only once, before the work starts. With no connection the
            // task delegate is never invoked.
            if (internetHandler.IsInternetConnected())
            {
                try
                {
                    T result = await task();
                    // Cancellation is only checked after the work completes, and when it was
                    // requested no callback runs at all.
                    if (!cancellationToken.IsCancellationRequested)
                    {
                        // A null checker counts as success. For example, when no SetChecker call
                        // was made, any result leads to OnSuccess.
                        if (checker?.Invoke(result) ?? true)
                            OnSuccess();
                        else
                            OnFail();
                    }
                }
                catch (Exception ex)
                {
                    // This catch covers the success and fail callbacks too, because they run
                    // inside the try. A callback that throws is therefore logged and also leads to
                    // OnError.
                    logger.Error(ex);
                    OnError();
                }
            }
            else
            {
                // Only this path passes a message. After an exception, OnError gets null.
                OnError(languageBinder.GetText("noInternet"));
            }
        }

        private void OnSuccess()
        {
            success?.Invoke();
        }

        private void OnFail()
        {
            if (failAlert)
            {
                // The fail callback is handed to the alert instead of being called here, so when
                // it runs depends on ShowErrorAlert.
                activity.ShowErrorAlert(languageBinder.GetText("errorOccured"), fail);
            }
            else
            {
                fail?.Invoke();
            }
        }

        private void OnError(string message = null)
        {
            if (errorAlert)
            {
                // After an exception, message is null, so the alert gets no text.
                activity.ShowErrorAlert(message, error);
            }
            else
            {
                error?.Invoke();
            }
        }
    }

    /// <summary>
    /// A fluent builder for UITaskExecutor. Callbacks left unset stay null, and both alert flags
    /// default to false.
    /// </summary>
    public class TaskBuilder<T>
    {
        private BaseActivity activity;
        private Func<Task<T>> task;
        private Predicate<T> checker;
        private Action success;
        private Action fail;
        private Action error;
        private bool failAlert;
        private bool errorAlert;

        private TaskBuilder(BaseActivity activity, Func<Task<T>> task)
        {
            this.activity = activity;
            this.task = task;
        }

        public static TaskBuilder<T> From(BaseActivity activity, Func<Task<T>> task)
            => new TaskBuilder<T>(activity, task);

        public TaskBuilder<T> SetChecker(Predicate<T> checker)
        {
            this.checker = checker;
	        return this;
	    }

        public TaskBuilder<T> OnSuccess(Action success)
        {
            this.success = success;
	        return this;
	    }

        /// <summary>
        /// A second call replaces both the callback and the alert flag. Calling it with the default
        /// argument turns the alert off again.
        /// </summary>
        public TaskBuilder<T> OnFail(Action fail, bool showFailAlert = false)
        {
            this.fail = fail;
            this.failAlert = showFailAlert;
	        return this;
	    }

        public TaskBuilder<T> OnError(Action error, bool showErrorAlert = false)
        {
            this.error = error;
            this.errorAlert = showErrorAlert;
            return this;
        }

        /// <summary>
        /// The builder's current values are passed by value, so later changes to the builder do not
        /// affect an executor that has already been built.
        /// </summary>
        public UITaskExecutor<T> Build()
            => new UITaskExecutor<T>(activity, task, checker, success, fail, error, failAlert, errorAlert);
    }
}
