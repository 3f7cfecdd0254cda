# Stand-in for the handheld's screen font: the device draws a caption clipped where it does not fit;
# Mono draws none at all, so the font's line height is fitted to the boxes the forms give it.
# Writes DIR/DejaVuSans*.ttf and DIR/fonts.conf; run the programs with FONTCONFIG_FILE=DIR/fonts.conf.
# Usage: /usr/bin/python3 fit-dejavu.py DIR   (needs python3-fonttools and fonts-dejavu-core)
#
# Mono's WinForms draws a Button's text (and a Label's) with StringFormatFlags.LineLimit into a box
# max(Height - 8, Font.Height) px high (a Label: its client height), and libgdiplus draws no line
# that is taller than that box. Pango's line is ceil(ascent) + ceil(descent) px: for DejaVu Sans
# 8.25pt (the default font, 11 px) 11 + 3 = 14 px, one more than Font.Height (13), so 18- and
# 20-px buttons showed no text at all. These copies of DejaVu Sans have the same glyphs and the same
# Font.Height at every size (smaller hhea ascent and descent, with a line gap that keeps their sum),
# and pango's line is then never taller than Font.Height (checked from 6 to 18pt).
import os
import sys
from fontTools.ttLib import TTFont

src = '/usr/share/fonts/truetype/dejavu'
faces = ['DejaVuSans', 'DejaVuSans-Bold', 'DejaVuSans-Oblique', 'DejaVuSans-BoldOblique']
out = os.path.abspath(sys.argv[1])
os.makedirs(out, exist_ok=True)
for face in faces:
    font = TTFont(f'{src}/{face}.ttf')
    hhea = font['hhea']
    height = hhea.ascent - hhea.descent + hhea.lineGap  # what libgdiplus's Font.Height is made of
    hhea.ascent, hhea.descent = 1791, -435              # were 1901, -483 (of 2048)
    hhea.lineGap = height - hhea.ascent + hhea.descent
    font.save(f'{out}/{face}.ttf.new')
    os.replace(f'{out}/{face}.ttf.new', f'{out}/{face}.ttf')
rejects = ''.join(f'<glob>{src}/{face}.ttf</glob>' for face in faces)
with open(f'{out}/fonts.conf.new', 'w') as conf:
    conf.write(f'''<?xml version="1.0"?>
<!DOCTYPE fontconfig SYSTEM "urn:fontconfig:fonts.dtd">
<fontconfig>
  <include>/etc/fonts/fonts.conf</include>
  <dir>{out}</dir>
  <selectfont><rejectfont>{rejects}</rejectfont></selectfont>
</fontconfig>
''')
os.replace(f'{out}/fonts.conf.new', f'{out}/fonts.conf')
