// Stand-in for the command-source framework of the control library's shared base: a command
// source placed on a button resolves its command and runs it against the command targets (the
// button's ancestors, then the registered targets) until one of them handles it; the manager
// keeps the targets and refreshes the buttons when a command's availability changes.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Infragistics
{
	#region ICommandTarget

	/// <summary>
	/// An object that commands of a <see cref="CommandSource"/> can run against.
	/// </summary>
	public interface ICommandTarget
	{
		/// <summary>
		/// Returns whether the command can run against this target.
		/// </summary>
		bool SupportsCommand(ICommand command);

		/// <summary>
		/// Returns the parameter the command of the source is run with on this target.
		/// </summary>
		object GetParameter(CommandSource source);
	}

	#endregion // ICommandTarget

	#region CommandBase

	/// <summary>
	/// Base class of the commands a <see cref="CommandSource"/> resolves.
	/// </summary>
	public abstract class CommandBase : ICommand
	{
		/// <summary>
		/// Gets the source that resolved and runs this command.
		/// </summary>
		public CommandSource CommandSource { get; internal set; }

		/// <summary>
		/// A parameter the derived command does not know has nothing to run on.
		/// </summary>
		public virtual bool CanExecute(object parameter)
		{
			return false;
		}

		/// <summary>
		/// Runs the command; the derived commands do the work.
		/// </summary>
		public virtual void Execute(object parameter)
		{
		}

		/// <summary>
		/// Not raised: the buttons of the sources are refreshed through
		/// <see cref="CommandSourceManager.NotifyCanExecuteChanged"/>.
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			add { }
			remove { }
		}
	}

	#endregion // CommandBase

	#region CommandSource

	/// <summary>
	/// Resolves a command and runs it, when the button it is set on is clicked, against the first
	/// command target that supports it and can run it.
	/// </summary>
	public abstract class CommandSource : DependencyObjectNotifier
	{
		#region Members

		private object _parameter;
		private ButtonBase _button;

		#endregion // Members

		#region Properties

		/// <summary>
		/// Gets or sets the parameter of the command, as given in markup.
		/// </summary>
		public object Parameter
		{
			get { return this._parameter; }
			set
			{
				if (this._parameter != value)
				{
					this._parameter = value;
					this.OnPropertyChanged("Parameter");
				}
			}
		}

		/// <summary>
		/// Gets the value of <see cref="Parameter"/>.
		/// </summary>
		public object ParameterResolved
		{
			get { return this._parameter; }
		}

		/// <summary>
		/// Gets the command resolved for the current run.
		/// </summary>
		public ICommand Command { get; private set; }

		/// <summary>
		/// Gets or sets whether a target handled the command, which ends the run.
		/// </summary>
		public bool Handled { get; set; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns the command to run, or null when there is none.
		/// </summary>
		protected abstract ICommand ResolveCommand();

		internal void Attach(ButtonBase button)
		{
			this._button = button;
			button.Click += this.Button_Click;
			button.Loaded += this.Button_Loaded;
			this.UpdateEnabled();
		}

		internal void Detach()
		{
			this._button.Click -= this.Button_Click;
			this._button.Loaded -= this.Button_Loaded;
			this._button = null;
		}

		internal bool IsCommandOfType(Type commandType)
		{
			return this._button != null && this.Command != null && this.Command.GetType() == commandType;
		}

		/// <summary>
		/// Enables the button while some target can run the command.
		/// </summary>
		internal void UpdateEnabled()
		{
			bool canExecute = false;
			if (this.PrepareCommand())
			{
				foreach (ICommandTarget target in this.GetTargets())
				{
					if (target.SupportsCommand(this.Command) && this.Command.CanExecute(target.GetParameter(this)))
					{
						canExecute = true;
						break;
					}
				}
			}
			this._button.IsEnabled = canExecute;
		}

		/// <summary>
		/// A button in a template finds its target among its ancestors only once it is in the tree.
		/// </summary>
		private void Button_Loaded(object sender, RoutedEventArgs e)
		{
			this.UpdateEnabled();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			if (!this.PrepareCommand())
			{
				return;
			}

			this.Handled = false;
			foreach (ICommandTarget target in this.GetTargets())
			{
				if (!target.SupportsCommand(this.Command))
				{
					continue;
				}
				object parameter = target.GetParameter(this);
				if (this.Command.CanExecute(parameter))
				{
					this.Command.Execute(parameter);
					if (this.Handled)
					{
						break;
					}
				}
			}
		}

		private bool PrepareCommand()
		{
			this.Command = this.ResolveCommand();
			CommandBase command = this.Command as CommandBase;
			if (command != null)
			{
				command.CommandSource = this;
			}
			return this.Command != null;
		}

		/// <summary>
		/// The button's ancestors come first, so a command in a tile's template runs on that tile.
		/// </summary>
		private IEnumerable<ICommandTarget> GetTargets()
		{
			DependencyObject element = this._button;
			while (element != null)
			{
				ICommandTarget target = element as ICommandTarget;
				if (target != null)
				{
					yield return target;
				}
				element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
			}

			foreach (ICommandTarget target in CommandSourceManager.GetTargets())
			{
				yield return target;
			}
		}

		#endregion // Methods
	}

	#endregion // CommandSource

	#region CommandSourceManager

	/// <summary>
	/// Keeps the command targets and the command sources set on buttons.
	/// </summary>
	public static class CommandSourceManager
	{
		#region Members

		private static readonly List<WeakReference> _targets = new List<WeakReference>();
		private static readonly List<WeakReference> _sources = new List<WeakReference>();

		#endregion // Members

		#region CommandSource attached property

		/// <summary>
		/// Identifies the CommandSourceManager.CommandSource attached property: the command source
		/// a button runs when it is clicked.
		/// </summary>
		public static readonly DependencyProperty CommandSourceProperty = DependencyProperty.RegisterAttached("CommandSource",
			typeof(CommandSource), typeof(CommandSourceManager), new PropertyMetadata(null, OnCommandSourceChanged));

		private static void OnCommandSourceChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			ButtonBase button = target as ButtonBase;
			if (button == null)
			{
				return;
			}
			CommandSource oldSource = e.OldValue as CommandSource;
			if (oldSource != null)
			{
				oldSource.Detach();
			}
			CommandSource newSource = e.NewValue as CommandSource;
			if (newSource != null)
			{
				_sources.Add(new WeakReference(newSource));
				newSource.Attach(button);
			}
		}

		/// <summary>
		/// Gets the command source of the button.
		/// </summary>
		public static CommandSource GetCommandSource(DependencyObject element)
		{
			return (CommandSource)element.GetValue(CommandSourceProperty);
		}

		/// <summary>
		/// Sets the command source of the button.
		/// </summary>
		public static void SetCommandSource(DependencyObject element, CommandSource value)
		{
			element.SetValue(CommandSourceProperty, value);
		}

		#endregion // CommandSource attached property

		#region Methods

		/// <summary>
		/// Registers a target that the commands of every source can run against.
		/// </summary>
		public static void RegisterCommandTarget(ICommandTarget target)
		{
			_targets.Add(new WeakReference(target));
		}

		/// <summary>
		/// Refreshes the buttons of the sources whose last resolved command is of the given type.
		/// </summary>
		public static void NotifyCanExecuteChanged(Type commandType)
		{
			foreach (CommandSource source in Alive<CommandSource>(_sources))
			{
				if (source.IsCommandOfType(commandType))
				{
					source.UpdateEnabled();
				}
			}
		}

		internal static List<ICommandTarget> GetTargets()
		{
			return Alive<ICommandTarget>(_targets);
		}

		/// <summary>
		/// Returns the live objects of the list and drops the collected ones.
		/// </summary>
		private static List<T> Alive<T>(List<WeakReference> references) where T : class
		{
			List<T> alive = new List<T>();
			for (int i = references.Count - 1; i >= 0; i--)
			{
				T item = references[i].Target as T;
				if (item == null)
				{
					references.RemoveAt(i);
				}
				else
				{
					alive.Insert(0, item);
				}
			}
			return alive;
		}

		#endregion // Methods
	}

	#endregion // CommandSourceManager
}
