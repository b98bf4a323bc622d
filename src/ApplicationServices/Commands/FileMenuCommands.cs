using Cyotek.ApplicationServices;

namespace Cyotek.ColorPaletteEditor.ApplicationServices.Commands
{
  public class NewPaletteCommand : PaletteCommand
  {
    public NewPaletteCommand()
      : base("&New palette...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class ImportExportCommand : PaletteCommand
  {
    public ImportExportCommand()
      : base("&Import/Export...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class TemplatesCommand : PaletteCommand
  {
    public TemplatesCommand()
      : base("&Templates...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class BatchProcessCommand : PaletteCommand
  {
    public BatchProcessCommand()
      : base("&Batch process...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class NewPaletteFromImageCommand : PaletteCommand
  {
    public NewPaletteFromImageCommand()
      : base("New palette from &image...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class SubmitFileFormatCommand : PaletteCommand
  {
    public SubmitFileFormatCommand()
      : base("&Submit file format...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class ViewFormatsCommand : PaletteCommand
  {
    public ViewFormatsCommand()
      : base("View &formats")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }
}
