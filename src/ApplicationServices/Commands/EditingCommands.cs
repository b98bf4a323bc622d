using System.Collections.Generic;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Commands;

namespace Cyotek.ColorPaletteEditor.ApplicationServices.Commands
{
  public class AddSwatchCommand : PaletteCommand
  {
    public AddSwatchCommand()
      : base("&Add swatch")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class EditSwatchCommand : PaletteCommand
  {
    public EditSwatchCommand()
      : base("&Edit swatch...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class DuplicateSwatchCommand : PaletteCommand
  {
    public DuplicateSwatchCommand()
      : base("D&uplicate swatch")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class SyncColorCommand : PaletteCommand
  {
    public SyncColorCommand()
      : base("S&ync color")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class InvertSwatchCommand : PaletteCommand
  {
    public InvertSwatchCommand()
      : base("&Invert")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class LightenColorCommand : PaletteCommand
  {
    public LightenColorCommand()
      : base("&Lighten")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class DarkenColorCommand : PaletteCommand
  {
    public DarkenColorCommand()
      : base("&Darken")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class SaturateColorCommand : PaletteCommand
  {
    public SaturateColorCommand()
      : base("&Saturate")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class DesaturateColorCommand : PaletteCommand
  {
    public DesaturateColorCommand()
      : base("D&esaturate")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class ResizePaletteCommand : PaletteCommand
  {
    public ResizePaletteCommand()
      : base("Re&size palette...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class ReorderPaletteCommand : PaletteCommand
  {
    public ReorderPaletteCommand()
      : base("Re&order palette...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class ReversePaletteCommand : PaletteCommand
  {
    public ReversePaletteCommand()
      : base("Re&verse palette")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class RemoveDuplicateColorsCommand : PaletteCommand
  {
    public RemoveDuplicateColorsCommand()
      : base("Remove duplicate c&olors")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class ComparePalettesCommand : PaletteCommand
  {
    public ComparePalettesCommand()
      : base("&Compare palettes...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class CopyColorCommand : PaletteCommand, IListCommand
  {
    public CopyColorCommand()
      : base("Copy c&olor")
    {
    }

    public IEnumerable<string> Items => Settings.CopyColorFormats;

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class GoToCommand : PaletteCommand
  {
    public GoToCommand()
      : base("&Go to...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }
}
