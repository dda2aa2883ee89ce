#!/usr/bin/env bash
# UI tests: each starts the built BrameTix.exe under Mono, as a user does, in a fresh working folder
# (holding C:/XAMPPLite) on its own Xvfb display, and drives the real window with xdotool.
# Message boxes have no window for their text, so it is read off the screen with tesseract.
set -u
exe=$(cd "$(dirname "$0")/.." && pwd)/src/bin/Debug/net48/BrameTix.exe
passed=0 failed=0

# visible window whose name matches $1, waited for up to 15 s
win() { for _ in $(seq 30); do xdotool search --onlyvisible --name "$1" 2>/dev/null | head -1 | grep . && return; sleep 0.5; done; return 1; }
click() { local w; w=$(win "$1") && xdotool mousemove --window "$w" 5 5 click 1 && sleep 0.5; }
screen() { import -window root png:- | convert - -resize 300% png:- | tesseract stdin stdout 2>/dev/null; }
ended() { for _ in $(seq 20); do kill -0 "$app" 2>/dev/null || return 0; sleep 0.5; done; return 1; }

# a fresh working folder $dir, holding C:/XAMPPLite with two or more files in each folder, on its own display
setup() {
  dir=$(mktemp -d) && cd "$dir" && mkdir -p C:/XAMPPLite/htdocs/css C:/XAMPPLite/mysql/data/shop temp
  echo '<?php echo 1;' >C:/XAMPPLite/htdocs/index.php && echo 'p {}' >C:/XAMPPLite/htdocs/css/site.css
  echo frm >C:/XAMPPLite/mysql/data/shop/items.frm && echo ib >C:/XAMPPLite/mysql/data/ibdata1
  Xvfb -displayfd 3 -screen 0 1024x768x24 3>display >/dev/null 2>&1 & xvfb=$!
  while [ ! -s display ]; do sleep 0.1; done
  export DISPLAY=:$(cat display)
}
run() { HOME=$dir MONO_IOMAP=all temp="$dir/temp" mono "$exe" "$@" >>out.log 2>&1 & app=$!; }
choose() { local w; w=$(win 'Choix du fichier') && xdotool windowfocus --sync "$w" type "$1" && xdotool key Return; }
# the box that ends a backup or restore is shown; OK ends the program
finish() { click '^OK$' && ended; }
# backs up to b.lmbzip through BACKUP and keeps a copy of what was backed up in saved/
backup() { run BACKUP && choose "$dir/b.lmbzip" && finish && cp -r C:/XAMPPLite saved; }
# changes a file, adds one and deletes one in htdocs and in data
change() {
  cd C:/XAMPPLite && echo changed >htdocs/index.php && echo new >htdocs/new.php && rm htdocs/css/site.css
  echo changed >mysql/data/ibdata1 && echo new >mysql/data/new.frm && rm mysql/data/shop/items.frm && cd "$dir"
}

stop() { set +e; kill -9 "$app"; kill "$xvfb"; wait "$app" "$xvfb"; cd /; rm -rf "$dir"; } 2>/dev/null

# each test runs under set -e, one command a step: a failing step fails the test
check() {
  ( set -e; trap stop EXIT; setup; "$1" >/dev/null )
  if [ $? -eq 0 ]; then passed=$((passed + 1)); echo "ok $1"; else failed=$((failed + 1)); echo "FAILED $1"; fi
}

test_main_menu() {
  run
  win '^Sauvegarder$'; win '^Restaurer$'; win '^Que voulez-vous faire \?$'
}

test_unknown_argument_shows_usage_and_ends() {
  run FOO
  win '^OK$'
  screen | grep -q 'RESTORE ou BACKUP'
  click '^OK$'; ended
}

test_backup() {
  run BACKUP; choose "$dir/b.lmbzip"; win '^OK$'
  xdotool search --name '^Sauvegarde r.*ussie\.$'
  finish
  [ ! -e b.lmbzipsql ]; [ ! -e b.lmbzipphp ]
  7za x -ox b.lmbzip; 7za x -ox x/b.lmbzipsql; 7za x -ox x/b.lmbzipphp
  diff -r x/data C:/XAMPPLite/mysql/data; diff -r x/htdocs C:/XAMPPLite/htdocs
}

test_restore_argument_any_case() {
  backup; change
  run restore; choose "$dir/b.lmbzip"; win '^OK$'
  xdotool search --name '^Restauration r.*ussie\.$'
  finish
  diff -r saved C:/XAMPPLite; [ -z "$(ls temp)" ]
}

test_restore_choice() {
  backup; change; cp -r C:/XAMPPLite changed
  run; click '^Restaurer$'; choose "$dir/b.lmbzip"
  click 'Base de donn'; click '^Fichiers programme$'; click '^Lancer la restauration$'; sleep 1
  [ -z "$(xdotool search --onlyvisible --name '^OK$')" ]; diff -r changed C:/XAMPPLite
  click '^Fichiers programme$'; click '^Lancer la restauration$'; finish
  diff -r saved/htdocs C:/XAMPPLite/htdocs; diff -r changed/mysql C:/XAMPPLite/mysql
}

test_restore_cancel_returns_to_menu() {
  backup
  run; click '^Restaurer$'; choose "$dir/b.lmbzip"; click '^Annuler$'
  win '^Que voulez-vous faire \?$'; win '^Sauvegarder$'
}

test_archive_without_backup_shows_error() {
  echo text >readme.txt; 7za a -tzip bad.lmbzip readme.txt
  run; click '^Restaurer$'; choose "$dir/bad.lmbzip"; win '^OK$'
  screen | grep -q 'ouverture du fichier de sauvegarde'
  click '^OK$'; win '^Que voulez-vous faire \?$'
}

test_backup_missing_data_reports_warning() {
  rm -r C:/XAMPPLite/mysql
  run BACKUP; choose "$dir/b.lmbzip"; win '^OK$'
  screen | grep -q 'Certains fichiers'
  [ -z "$(xdotool search --name 'Sauvegarde r.*ussie')" ]
}

test_restore_error_code_2_reported_for_each_part() {
  echo junk >b.lmbzipsql; echo junk >b.lmbzipphp; 7za a -tzip b.lmbzip b.lmbzipsql b.lmbzipphp
  run RESTORE; choose "$dir/b.lmbzip"; win '^OK$'
  [ "$(screen | grep -c 'Une erreur est survenue')" = 2 ]
  [ -z "$(xdotool search --name 'Restauration r.*ussie')" ]
}

for t in ${@:-$(declare -F | awk '$3 ~ /^test_/ { print $3 }')}; do check "$t"; done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
