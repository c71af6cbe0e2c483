/*
 * Single shared factory that maps a model's base function type to a generator, creating a new
 * generator on each call.
 */
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;

namespace Ixmeto.G5.WebAPI.SimServices.FuncGen;

public class GeneratorFactory
{
    private static readonly GeneratorFactory _instance;
    static GeneratorFactory()
    {
        _instance = new GeneratorFactory();
    }

    private GeneratorFactory() { }

    public static GeneratorFactory Instance => _instance;

    /// <summary>
    /// Sine and RectifiedSine both get SineGenerator, which tells them apart by the model; any
    /// other type yields null, so callers have to check the result.
    /// </summary>
    public GeneratorBase GetGenerator(FuncGenModel model)
    {
        GeneratorBase generator = null;

        switch (model.BaseFunction)
        {
            case FuncGenModel.BaseFunctionType.Sine:
            case FuncGenModel.BaseFunctionType.RectifiedSine:
                generator = new SineGenerator(model);
                break;

            case FuncGenModel.BaseFunctionType.Triangle:
                generator = new TriangleGenerator(model);
                break;

            case FuncGenModel.BaseFunctionType.Square:
                generator = new GeneratorSquare(model);
                break;
        }

        return generator;
    }
}
