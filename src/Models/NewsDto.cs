/*
 * Mirrors News but adds English title and text fields beside the default ones. Both body texts are
 * nullable, while both titles are not.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Cyronex.Volunteers.Phone.Models;

/// <summary>
/// DTO für das Frontend (vom Controller geliefert).
/// </summary>
public class NewsDto
{
  public Guid Id { get; set; }
  public DateTime Datum { get; set; }
  public string Titel { get; set; }
  public string? Text { get; set; }
  public string Titel_en { get; set; }
  public string? Text_en { get; set; }
  public string Context { get; set; }
  public string Absendername { get; set; }
}
