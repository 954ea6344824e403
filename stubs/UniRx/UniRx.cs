// Stands in for UniRx: ReactiveProperty, Observable.Timer, ObservableWWW and Subscribe/AddTo, delivered on engine frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public class ReactiveProperty<T> : IObservable<T>
    {
        T value;
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();

        public T Value
        {
            get => value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                foreach (var o in observers.ToArray()) o.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            observers.Add(observer);
            observer.OnNext(value);
            return new Sub { dispose = () => observers.Remove(observer) };
        }
    }

    public static class Observable
    {
        public static IObservable<long> Timer(TimeSpan dueTime) => new Source<long>(o =>
        {
            float at = Time.time + (float)dueTime.TotalSeconds - 0.0001f;
            return Runner.Poll(() =>
            {
                if (Time.time < at) return false;
                o.OnNext(0);
                o.OnCompleted();
                return true;
            });
        });
    }

    public static class ObservableWWW
    {
        public static IObservable<WWW> GetWWW(string url) => new Source<WWW>(o =>
        {
            var www = new WWW(url);
            return Runner.Poll(() =>
            {
                if (!www.isDone) return false;
                if (string.IsNullOrEmpty(www.error)) { o.OnNext(www); o.OnCompleted(); }
                else o.OnError(new Exception(www.error));
                return true;
            });
        });
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) =>
            source.Subscribe(new Observer<T> { onNext = onNext });

        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            Runner.Poll(() =>
            {
                if (disposable is Sub { done: true }) return true;
                // Disposes on the first frame the component reads as destroyed, whereas UniRx
                // disposes from the GameObject's OnDestroy.
                if (component != null) return false;
                disposable.Dispose();
                return true;
            });
            return disposable;
        }
    }

    class Source<T> : IObservable<T>
    {
        readonly Func<IObserver<T>, IDisposable> subscribe;
        public Source(Func<IObserver<T>, IDisposable> subscribe) => this.subscribe = subscribe;
        public IDisposable Subscribe(IObserver<T> observer) => subscribe(observer);
    }

    class Observer<T> : IObserver<T>
    {
        public Action<T> onNext;
        public void OnNext(T value) => onNext(value);
        /// <summary>
        /// Logs the error message, whereas UniRx's Subscribe with only onNext rethrows the error.
        /// </summary>
        public void OnError(Exception error) => Debug.LogError(error.Message);
        public void OnCompleted() { }
    }

    class Sub : IDisposable
    {
        public Action dispose;
        public bool done;
        public void Dispose() { done = true; dispose?.Invoke(); dispose = null; }
    }

    class Runner : MonoBehaviour
    {
        static Runner runner;
        readonly List<Func<bool>> polls = new List<Func<bool>>();

        internal static Sub Poll(Func<bool> step)
        {
            if (runner == null)
            {
                var go = new GameObject("[UniRx]");
                runner = go.AddComponent<Runner>();
                DontDestroyOnLoad(go);
            }
            var sub = new Sub();
            runner.polls.Add(() => sub.done || (sub.done = step()));
            return sub;
        }

        void Update()
        {
            foreach (var p in polls.ToArray())
                if (p()) polls.Remove(p);
        }

        void OnDestroy() => polls.Clear();
    }
}
