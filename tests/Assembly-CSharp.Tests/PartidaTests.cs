using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game scene's jobs: the level, drawing, the ball, the mechanics and the end of the round.
/// </summary>
public class PartidaTests : Prueba
{
    [Fact]
    public void RondaGanadaMuestraElTituloYGuardaLasEstrellas()
    {
        GameControl control = AlNivel(0, 0);
        control.AsignamosValoresNivel(1, 2, 60f);
        control.SubirContadorLinea();
        control.SubirContadorLinea();
        GameControl.gameState = 1;
        EngineHost.RunFrame(0.1f);

        Assert.Equal("CONGRATULATIONS", control.txtTitulo.text);
        Assert.Equal("2", control.txtStrellas.text);
        Assert.Equal("2", control.txtFinalLineas.text);
        Assert.Equal(2, Guardado().mundo[0].estrellas[0]);
        Assert.True(Guardado().mundo[0].isActivo[1]);
        Assert.Contains("Analytics 0_Level_0 Strellas=2", Log);
    }
}
