using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace RenmeRen.Data
{
    public enum PublishLogType
    {
        Unknown,
        Information,
        Process,
        Warning,
        Error,
        Success
    }

    /// <summary>
    /// One entry of a progress log, with its detail entries. Its type changes while the step
    /// runs, so every property tells when it changes.
    /// </summary>
    public class PublishLogInfo : INotifyPropertyChanged
    {
        private string step;
        private string text;
        private PublishLogType type;
        private Uri icon;
        private bool boldFont = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Step { get => step; set => Set(ref step, value); }

        public string Text { get => text; set => Set(ref text, value); }

        public PublishLogType Type { get => type; set => Set(ref type, value); }

        public Uri Icon { get => icon; set => Set(ref icon, value); }

        public bool BoldFont { get => boldFont; set => Set(ref boldFont, value); }

        public ObservableCollection<PublishLogInfo> SubItems { get; } = new ObservableCollection<PublishLogInfo>();

        public static PublishLogInfo CreateNew(string step, string text, PublishLogType type, string icon)
        {
            return new PublishLogInfo { Step = step, Text = text, Type = type, Icon = icon == null ? null : new Uri(icon) };
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string property = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
    }
}
