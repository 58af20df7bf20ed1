#!/usr/bin/env bash
# Stand-in for a printer (a device): starts Debian's CUPS and makes the cups-pdf printer "PDF" the
# default, so each print job is written as a PDF under ~/PDF. Run as root, with the packages cups
# and printer-driver-cups-pdf installed.
set -eu
running() { lpstat -r 2>/dev/null | grep -qx "scheduler is running"; }
running || cupsd
for _ in $(seq 40); do running && break; sleep 0.25; done
lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_noopt.ppd
lpadmin -d PDF
