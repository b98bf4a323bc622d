// Stand-in for the maker's framework library Cyotek.ApplicationServices.Windows.Forms: menus, toolbars, view hosts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyotek.ApplicationServices.Commands;


namespace Cyotek.ApplicationServices
{
  public interface IToolbar
  {
    ToolStripItemCollection Buttons { get; }

    void AddButton(ICommand command);

    void AddSplitButton(IListCommand command);

    void AddSeparator();

    void AddLabel(string name, string text);
  }

  public interface IToolbarCollection
  {
    IToolbar Add(string name, string text);
  }
}

namespace Cyotek.ApplicationServices.Windows.Forms
{
  public interface IMenu
  {
    ToolStripItemCollection Items { get; }

    IMenu AddMenu(string name, string text);

    IMenu AddMenu(string text);

    ToolStripMenuItem AddMenuItem(ICommand command, Keys keys = Keys.None, ToolStripMenuItem item = null);

    ToolStripMenuItem AddToggleMenu(ICommand command);

    void AddSeparator();
  }

  public interface IMenuCollection
  {
    ContextMenuStrip this[string name] { get; }

    IMenu Add(string name);
  }

  /// <summary>A command with an on/off state, shown as a check item.</summary>
  public interface IToggleCommand : ICommand
  {
    bool Checked { get; }
  }

  internal sealed class CommandMenu : IMenu
  {
    private readonly ApplicationForm _form;

    public CommandMenu(ToolStripItemCollection items, ApplicationForm form)
    {
      this.Items = items;
      _form = form;
    }

    public ToolStripItemCollection Items { get; }

    public IMenu AddMenu(string name, string text)
    {
      ToolStripMenuItem item = new ToolStripMenuItem(text) { Name = name };
      IMenu menu = new CommandMenu(item.DropDownItems, _form);

      this.Items.Add(item);

      if (name != null)
      {
        _form.NamedMenus[name] = menu;
      }

      return menu;
    }

    public IMenu AddMenu(string text) => this.AddMenu(null, text);

    public ToolStripMenuItem AddMenuItem(ICommand command, Keys keys = Keys.None, ToolStripMenuItem item = null)
    {
      item = item ?? new ToolStripMenuItem();
      item.ShortcutKeys = keys;

      if (command != null)
      {
        item.Text = command.Text;
        item.Tag = command;
        item.Click += (sender, e) => command.Execute(CommandSource.Menu);
      }

      this.Items.Add(item);

      return item;
    }

    public ToolStripMenuItem AddToggleMenu(ICommand command)
    {
      ToolStripMenuItem item = this.AddMenuItem(command);

      item.Checked = ((IToggleCommand)command).Checked;
      item.Click += (sender, e) => item.Checked = ((IToggleCommand)command).Checked;

      return item;
    }

    public void AddSeparator() => this.Items.Add(new ToolStripSeparator());
  }

  internal sealed class MenuCollection : IMenuCollection
  {
    private readonly ApplicationForm _form;

    private readonly Dictionary<string, ContextMenuStrip> _menus = new Dictionary<string, ContextMenuStrip>();

    public MenuCollection(ApplicationForm form)
    {
      _form = form;
    }

    public ContextMenuStrip this[string name] => _menus[name];

    public IMenu Add(string name)
    {
      ContextMenuStrip menu = _menus[name] = new ContextMenuStrip { Name = name };

      return new CommandMenu(menu.Items, _form);
    }
  }

  internal sealed class Toolbar : IToolbar
  {
    public Toolbar(ToolStrip strip)
    {
      this.Strip = strip;
    }

    public ToolStrip Strip { get; }

    public ToolStripItemCollection Buttons => this.Strip.Items;

    public void AddButton(ICommand command)
    {
      ToolStripButton button = new ToolStripButton(command.Text) { Tag = command };

      button.Click += (sender, e) => command.Execute(CommandSource.Toolbar);
      this.Strip.Items.Add(button);
    }

    public void AddSplitButton(IListCommand command)
    {
      ToolStripSplitButton button = new ToolStripSplitButton(command.Text) { Tag = command };

      button.ButtonClick += (sender, e) => command.Execute(CommandSource.Toolbar);
      button.DropDownOpening += (sender, e) =>
      {
        button.DropDownItems.Clear();

        foreach (string value in command.Items)
        {
          button.DropDownItems.Add(value, null, (s, a) => command.Execute(CommandSource.Toolbar, value));
        }
      };
      button.DropDownItems.Add(string.Empty);
      this.Strip.Items.Add(button);
    }

    public void AddSeparator() => this.Strip.Items.Add(new ToolStripSeparator());

    public void AddLabel(string name, string text) => this.Strip.Items.Add(new ToolStripStatusLabel(text) { Name = name });
  }

  internal sealed class ToolbarCollection : IToolbarCollection
  {
    private const string DisplayedMenu = "menu.View.Displayed";

    private readonly ApplicationForm _form;

    public ToolbarCollection(ApplicationForm form)
    {
      _form = form;
    }

    public IToolbar Add(string name, string text)
    {
      ToolStrip strip = new ToolStrip { Name = name, Text = text };

      _form.ToolStripContainer.TopToolStripPanel.Join(strip, _form.ToolStripContainer.TopToolStripPanel.Rows.Length);

      if (_form.NamedMenus.TryGetValue(DisplayedMenu, out IMenu menu))
      {
        ToolStripMenuItem item = new ToolStripMenuItem(text) { Name = name, Checked = true, CheckOnClick = true };

        item.CheckedChanged += (sender, e) => strip.Visible = item.Checked;
        menu.Items.Add(item);
      }

      return new Toolbar(strip);
    }
  }

  public class CommandToolStripContainer : ToolStripContainer
  {
  }

  /// <summary>Shows the views of one <see cref="ViewerType"/> as tabs.</summary>
  public class TabbedViewHost : TabControl
  {
    public ViewerType ViewType { get; set; }
  }
}
